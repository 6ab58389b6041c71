/*
 * Forwards feature, shortcut and template calls to one static engine kept in Engine, with fixed
 * answers when none is available. Reading Engine while it is null asks the loader to demand the
 * FeatureUI service and logs an error if the demand reports Demanded but Engine is still unset, so
 * the demanded service is expected to assign Engine while loading. Without an engine, the
 * CanExecute checks return true, queries return None, false or 0, and other calls do nothing.
 */
using System;
using DevExpress.CodeRush.Core;
using DevExpress.CodeRush.Common;
using DevExpress.CodeRush.Diagnostics;
using System.ComponentModel;

namespace DevExpress.CodeRush.Core {
  public class FeatureService : Service, IFeatureService {
    static IFeatureService _Engine;
    internal FeatureService() { }

    protected internal override string Name { 
      get { return "FeatureUI"; } 
    }

    internal static IFeatureService Engine {
      get {
        if (_Engine == null) {
          // The repeat null check must come after the demand, since that is when Engine can be
          // assigned; the Demanded flag is tested with a mask, so other bits in the result are
          // ignored.
          if ((CodeRush.LoaderEngine.DemandService("FeatureUI") & DemandResult.Demanded) == DemandResult.Demanded && _Engine == null)
            Log.SendErrorWithStackTrace("Attempt to demand FeatureServices has failed.");
        }
        return _Engine;
      }
      set {
        // Engine can be set once: assigning a second non-null engine throws, while assigning null
        // clears it so another can be set.
        if (_Engine != null && value != null)
          throw new System.InvalidOperationException("FeatureServices.Engine is already set.");
        _Engine = value;
      }
    }

    /// <summary>
    /// While no engine is set, each call here reads Engine and so asks the loader for the service
    /// again.
    /// </summary>
    public void Enable(string featureName) {
      if (Engine == null) return;
      Engine.Enable(featureName);
    }
    public void Disable(string featureName) {
      if (Engine == null) return;
      Engine.Disable(featureName);
    }
    public bool CanExecuteShortcut(ShortcutBase firstKey, ShortcutBase secondKey, string actionName, string description, string optionPage) {
      // A missing engine means allow, so shortcuts, templates and features are not blocked by the
      // absence of the feature UI.
      if (Engine == null) return true;
      return Engine.CanExecuteShortcut(firstKey, secondKey, actionName, description, optionPage);
    }
    public bool CanExecuteTemplate(string templateName, string expansionText, string comments, string optionPage) {
      if (Engine == null) return true;
      return Engine.CanExecuteTemplate(templateName, expansionText, comments, optionPage);
    }
    public bool CanExecuteFeature(IFeature feature) {
      if (Engine == null) return true;
      return Engine.CanExecuteFeature(feature);
    }

    public void IncreaseQuery(ProviderBase provider) {
      if (Engine == null) return;
      Engine.IncreaseQuery(provider);
    }

    public FeatureState GetFeatureState(string featureName) {
      if (Engine == null) return FeatureState.None;
      return Engine.GetFeatureState(featureName);
    }

    /// <summary>
    /// Calls the same engine method as the obsolete VSBindingHasMachesFirstKey below, so both names
    /// answer alike.
    /// </summary>
    public bool VSBindingMatchesTheFirstKey(ShortcutBase firstKey) {
      if (Engine == null) return false;
      return Engine.VSBindingHasMachesFirstKey(firstKey);
    }

    public void AddTemplate(string name) {
      if (Engine == null) return;
      Engine.AddTemplate(name);
    }

    public void AddShortcut(string name) {
      if (Engine == null) return;
      Engine.AddShortcut(name);
    }

    public void RemoveFeature(string name) {
      if (Engine == null) return;
      Engine.RemoveFeature(name);
    }

    public void AddFeature(string name) {
      if (Engine == null) return;
      Engine.AddFeature(name);
    }

    public void ShowHintWindow(ActionWindowHint hint) {
      if (Engine != null)
        Engine.ShowHintWindow(hint);
    }

    public int GetRequestCount(string featureName, string featureScope)
    {
      if(Engine != null)
        return Engine.GetRequestCount(featureName, featureScope);
      return 0;
    }

    #region Obsolete features
    [Obsolete("Use VSBindingMatchesTheFirstKey"), EditorBrowsable(EditorBrowsableState.Never)]
    public bool VSBindingHasMachesFirstKey(ShortcutBase firstKey) {
      if (Engine == null) return false;
      return Engine.VSBindingHasMachesFirstKey(firstKey);
    }
    #endregion
  }
}
