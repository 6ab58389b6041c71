using DevExpress.CodeRush.StructuralParser;

namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// The plug-in's way to its engines and to the host; PlugIn.Start sets every one of them.
  /// </summary>
  public static class CodeRush {
    public static LoaderEngine LoaderEngine { get; internal set; }
    public static CommandServices Command { get; internal set; }
    public static IStringService StrUtil { get; internal set; }
    public static IVSSettingsService VSSettings { get; internal set; }
    public static EnvDTE.DTE ApplicationObject { get; internal set; }
  }
}
