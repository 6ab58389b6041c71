using DevExpress.CodeRush.StructuralParser;
using DevExpress.CodeRush.VSCore;

namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// The class the host starts the plug-in with. Start takes the host's DTE, loads the services
  /// (the feature engine on its first demand), registers the Options command and connects the
  /// event sinks; Shutdown disconnects them and finalizes the services in reverse order.
  /// </summary>
  public class PlugIn {
    OptionsServices _Options;
    FeatureService _Features;
    VSCoreSolution _Solution;

    public void Start(EnvDTE.DTE applicationObject) {
      CodeRush.ApplicationObject = applicationObject;
      CodeRush.StrUtil = new StringService();
      ParserServices.LanguageService = new CSharpLanguageService();
      ParserServices.StringService = CodeRush.StrUtil;
      ParserServices.SourceModelService = new SourceModelService();
      ParserServices.SourceTreeResolver = new SourceTreeResolver();
      CodeRush.VSSettings = new VSSettingsService(applicationObject);
      CodeRush.Command = new CommandServices();
      CodeRush.LoaderEngine = new LoaderEngine();
      _Options = new OptionsServices();
      _Features = new FeatureService();
      _Solution = new VSCoreSolution();
      CodeRush.LoaderEngine.Load(_Options, InitializeCause.Startup);
      CodeRush.LoaderEngine.Load(_Features, InitializeCause.Startup);
      CodeRush.LoaderEngine.AddOnDemand(new FeatureEngine());
      CodeRush.Command.Register("Options", ShowOptions);
      EventNexus.StartEvents(applicationObject, _Solution);
    }

    public void Shutdown() {
      EventNexus.StopEvents();
      CodeRush.LoaderEngine.UnloadAll(FinalizeCause.Shutdown);
    }

    void ShowOptions(string fullName) {
      new OptionsWindow(_Options, fullName).Show();
    }

    public OptionsServices Options { get { return _Options; } }
    public FeatureService Features { get { return _Features; } }
    /// <summary>
    /// The host side reports configuration changes of its solution here.
    /// </summary>
    public VSCoreSolution Solution { get { return _Solution; } }
  }
}
