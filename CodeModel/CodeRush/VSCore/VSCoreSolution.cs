using DevExpress.CodeRush.Common.EventsArgs;

namespace DevExpress.CodeRush.VSCore {
  public delegate void ActiveConfigurationChangedEventHandler(string name);
  public delegate void ProjectConfigurationChangedEventHandler(ProjectConfigurationChangedEventArgs ea);

  /// <summary>
  /// The plug-in's view of the host's solution. The host side reports a change of the active
  /// solution configuration or of a project's configuration through the On* methods, which
  /// raise the matching event.
  /// </summary>
  public class VSCoreSolution {
    public event ActiveConfigurationChangedEventHandler ActiveConfigurationChanged;
    public event ProjectConfigurationChangedEventHandler ProjectConfigurationChanged;

    public void OnActiveConfigurationChanged(string name) {
      if (ActiveConfigurationChanged != null)
        ActiveConfigurationChanged(name);
    }
    public void OnProjectConfigurationChanged(ProjectConfigurationChangedEventArgs ea) {
      if (ProjectConfigurationChanged != null)
        ProjectConfigurationChanged(ea);
    }
  }
}
