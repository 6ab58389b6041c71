using System;

namespace DevExpress.ZenmeRix.Documents {
  /// <summary>
  /// Named only by an alias in EventNexus.cs.
  /// </summary>
  public class ConfigurationChangedEventArgs : EventArgs {
  }
}
