namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// A part of the plug-in that the LoaderEngine loads by name; it is initialized when loaded and
  /// finalized at shutdown.
  /// </summary>
  public abstract class Service {
    protected internal abstract string Name { get; }
    protected internal virtual void InitializeService(InitializeCause cause) { }
    protected internal virtual void FinalizeService(FinalizeCause cause) { }
  }

  public enum InitializeCause {
    Startup,
    Demand
  }

  public enum FinalizeCause {
    Shutdown
  }
}
