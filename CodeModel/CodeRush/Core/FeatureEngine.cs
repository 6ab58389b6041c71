using System.Collections.Generic;

namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// The "FeatureUI" service that FeatureService forwards to. Features, shortcuts and templates
  /// share one list of names; an added name is enabled until disabled, and a name that is not
  /// disabled may run. Each CanExecute*/IncreaseQuery call counts one request of the name under
  /// the scope "Shortcut", "Template", "Feature" or "Provider".
  /// </summary>
  public class FeatureEngine : Service, IFeatureService {
    const string STR_Shortcut = "Shortcut";
    const string STR_Template = "Template";
    const string STR_Feature = "Feature";
    const string STR_Provider = "Provider";
    readonly Dictionary<string, bool> _Enabled = new Dictionary<string, bool>();
    readonly Dictionary<string, int> _Requests = new Dictionary<string, int>();

    internal FeatureEngine() { }

    protected internal override string Name {
      get { return "FeatureUI"; }
    }
    protected internal override void InitializeService(InitializeCause cause) {
      FeatureService.Engine = this;
    }
    protected internal override void FinalizeService(FinalizeCause cause) {
      FeatureService.Engine = null;
    }

    public void AddFeature(string name) {
      _Enabled[name] = true;
    }
    public void AddShortcut(string name) {
      _Enabled[name] = true;
    }
    public void AddTemplate(string name) {
      _Enabled[name] = true;
    }
    public void RemoveFeature(string name) {
      _Enabled.Remove(name);
    }
    public void Enable(string featureName) {
      if (_Enabled.ContainsKey(featureName))
        _Enabled[featureName] = true;
    }
    public void Disable(string featureName) {
      if (_Enabled.ContainsKey(featureName))
        _Enabled[featureName] = false;
    }
    public FeatureState GetFeatureState(string featureName) {
      bool enabled;
      if (!_Enabled.TryGetValue(featureName, out enabled))
        return FeatureState.None;
      return enabled ? FeatureState.Enabled : FeatureState.Disabled;
    }

    public bool CanExecuteShortcut(ShortcutBase firstKey, ShortcutBase secondKey, string actionName, string description, string optionPage) {
      return Request(actionName, STR_Shortcut);
    }
    public bool CanExecuteTemplate(string templateName, string expansionText, string comments, string optionPage) {
      return Request(templateName, STR_Template);
    }
    public bool CanExecuteFeature(IFeature feature) {
      return Request(feature.Name, STR_Feature);
    }
    public void IncreaseQuery(ProviderBase provider) {
      Request(provider.ProviderName, STR_Provider);
    }
    public int GetRequestCount(string featureName, string featureScope) {
      int count;
      _Requests.TryGetValue(featureScope + "\\" + featureName, out count);
      return count;
    }
    bool Request(string name, string scope) {
      _Requests[scope + "\\" + name] = GetRequestCount(name, scope) + 1;
      return GetFeatureState(name) != FeatureState.Disabled;
    }

    /// <summary>
    /// The engine keeps no key bindings of the host, so no first key matches one.
    /// </summary>
    public bool VSBindingHasMachesFirstKey(ShortcutBase firstKey) {
      return false;
    }

    public void ShowHintWindow(ActionWindowHint hint) {
      hint.Show();
    }
  }
}
