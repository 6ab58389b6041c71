using System;
using System.Collections.Generic;
using System.Reflection;
using DevExpress.CodeRush.Common.EventsArgs;
using DevExpress.CodeRush.Diagnostics;
using DevExpress.CodeRush.VSCore;

namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// Listeners are kept per key, the host's keys (EventKey) apart from the plug-in's own
  /// (CodeRushEventKey). FireHandler calls them in the order they were added with the arguments
  /// it is given; a listener that throws is logged and the others are still called.
  /// </summary>
  public static partial class EventNexus {
    static readonly Dictionary<object, List<Delegate>> _Handlers = new Dictionary<object, List<Delegate>>();
    static VSEventManager _Manager;

    public static void AddHandler(EventKey key, Delegate handler) {
      AddHandler((object)key, handler);
    }
    public static void AddHandler(CodeRushEventKey key, Delegate handler) {
      AddHandler((object)key, handler);
    }
    static void AddHandler(object key, Delegate handler) {
      List<Delegate> handlers;
      if (!_Handlers.TryGetValue(key, out handlers))
        _Handlers[key] = handlers = new List<Delegate>();
      handlers.Add(handler);
    }
    static void RemoveHandler(object key, Delegate handler) {
      List<Delegate> handlers;
      if (_Handlers.TryGetValue(key, out handlers))
        handlers.Remove(handler);
    }

    static void FireHandler(EventKey key, params object[] args) {
      FireHandler((object)key, args);
    }
    static void FireHandler(CodeRushEventKey key, params object[] args) {
      FireHandler((object)key, args);
    }
    static void FireHandler(object key, object[] args) {
      List<Delegate> handlers;
      if (!_Handlers.TryGetValue(key, out handlers))
        return;
      // A copy, so that a listener may add or remove listeners while it is called.
      foreach (Delegate handler in handlers.ToArray()) {
        try {
          handler.DynamicInvoke(args);
        } catch (TargetInvocationException ex) {
          Log.SendException(ex.InnerException);
        }
      }
    }

    /// <summary>
    /// Raised when options pages are reloaded; the event args tell which.
    /// </summary>
    public static event OptionsChangedEventHandler OptionsChanged {
      add { AddHandler(CodeRushEventKey.OptionsChanged, value); }
      remove { RemoveHandler(CodeRushEventKey.OptionsChanged, value); }
    }
    internal static void OnOptionsChanged(OptionsChangedEventArgs ea) {
      FireHandler(CodeRushEventKey.OptionsChanged, ea);
    }
    static void OnSolutionConfigurationChanged(SolutionConfigurationChangedEventArgs ea) {
      FireHandler(CodeRushEventKey.SolutionConfigurationChanged, ea);
    }

    /// <summary>
    /// Connects the sinks to the host's events and to the VSCore solution; StopEvents
    /// disconnects them.
    /// </summary>
    internal static void StartEvents(EnvDTE.DTE dte, VSCoreSolution solution) {
      _Manager = new VSEventManager(dte, solution);
      _Manager.Start();
    }
    internal static void StopEvents() {
      _Manager.Stop();
      _Manager = null;
    }
  }

  public delegate void OptionsChangedEventHandler(OptionsChangedEventArgs ea);
}
