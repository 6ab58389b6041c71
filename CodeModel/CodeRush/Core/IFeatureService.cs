namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// The feature engine: features, shortcuts and templates by name, whether each may run, and how
  /// often each was asked for.
  /// </summary>
  public interface IFeatureService {
    void Enable(string featureName);
    void Disable(string featureName);
    bool CanExecuteShortcut(ShortcutBase firstKey, ShortcutBase secondKey, string actionName, string description, string optionPage);
    bool CanExecuteTemplate(string templateName, string expansionText, string comments, string optionPage);
    bool CanExecuteFeature(IFeature feature);
    void IncreaseQuery(ProviderBase provider);
    FeatureState GetFeatureState(string featureName);
    bool VSBindingHasMachesFirstKey(ShortcutBase firstKey);
    void AddTemplate(string name);
    void AddShortcut(string name);
    void RemoveFeature(string name);
    void AddFeature(string name);
    void ShowHintWindow(ActionWindowHint hint);
    int GetRequestCount(string featureName, string featureScope);
  }

  /// <summary>
  /// None: the name is not known to the engine.
  /// </summary>
  public enum FeatureState {
    None,
    Enabled,
    Disabled
  }

  /// <summary>
  /// A key stroke that starts or ends a shortcut.
  /// </summary>
  public class ShortcutBase {
  }

  public interface IFeature {
    string Name { get; }
  }

  /// <summary>
  /// A provider of code actions, counted by its name when it is queried.
  /// </summary>
  public class ProviderBase {
    public string ProviderName { get; set; }
  }
}
