using System;

namespace DevExpress.CodeRush.Common.EventsArgs {
  /// <summary>
  /// Carries the name of the solution configuration that became active.
  /// </summary>
  public class SolutionConfigurationChangedEventArgs : EventArgs {
    readonly string _Name;

    public SolutionConfigurationChangedEventArgs(string name) {
      _Name = name;
    }
    public string Name { get { return _Name; } }
  }

  /// <summary>
  /// Tells that a project's configuration changed.
  /// </summary>
  public class ProjectConfigurationChangedEventArgs : EventArgs {
  }
}
