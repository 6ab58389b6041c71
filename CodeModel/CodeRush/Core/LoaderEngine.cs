using System;
using System.Collections;

namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// Loads the plug-in's services: some at start, others at the first demand of their name.
  /// Loaded services are finalized in the reverse order of loading.
  /// </summary>
  public class LoaderEngine {
    readonly ArrayList _Loaded = new ArrayList();
    readonly Hashtable _OnDemand = new Hashtable();
    readonly Hashtable _OptionsPages = new Hashtable();

    internal void Load(Service service, InitializeCause cause) {
      service.InitializeService(cause);
      _Loaded.Add(service);
    }
    internal void AddOnDemand(Service service) {
      _OnDemand[service.Name] = service;
    }

    /// <summary>
    /// Loads the service waiting under the name and returns Demanded; a name that is unknown or
    /// already loaded gives None.
    /// </summary>
    public DemandResult DemandService(string name) {
      Service service = (Service)_OnDemand[name];
      if (service == null)
        return DemandResult.None;
      _OnDemand.Remove(name);
      Load(service, InitializeCause.Demand);
      return DemandResult.Demanded;
    }

    /// <summary>
    /// Remembers a page whose class is known, so that the Options window can create it by its
    /// full name.
    /// </summary>
    public void RegisterOptionsPage(OptionsPageType page) {
      _OptionsPages[page.FullName] = page;
    }
    internal OptionsPageType GetOptionsPage(string fullName) {
      return (OptionsPageType)_OptionsPages[fullName];
    }

    internal void UnloadAll(FinalizeCause cause) {
      for (int i = _Loaded.Count - 1; i >= 0; i--)
        ((Service)_Loaded[i]).FinalizeService(cause);
      _Loaded.Clear();
    }
  }

  [Flags]
  public enum DemandResult {
    None = 0,
    Demanded = 1
  }
}
