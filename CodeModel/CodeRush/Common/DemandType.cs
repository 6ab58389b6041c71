namespace DevExpress.CodeRush.Common {
  /// <summary>
  /// When a load-on-demand type is loaded; CoreBound types are loaded with the plug-in's core.
  /// </summary>
  public enum DemandType {
    CoreBound
  }
}
