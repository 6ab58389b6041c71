using System.Collections.Generic;
using DevExpress.CodeRush.VSCore;
using EnvDTE;

namespace DevExpress.CodeRush.Core {
  public static partial class EventNexus {
    /// <summary>
    /// Holds the host and the VSCore solution and connects one sink to each of their event
    /// sources.
    /// </summary>
    partial class VSEventManager {
      readonly DTE _DTE;
      readonly VSCoreSolution _Solution;
      readonly VSEventSink[] _Sinks;

      public VSEventManager(DTE dte, VSCoreSolution solution) {
        _DTE = dte;
        _Solution = solution;
        _Sinks = new VSEventSink[] { new WindowEventSink(), new VSCoreSolutionEventSink() };
      }

      public DTE DTE { get { return _DTE; } }
      public VSCoreSolution Solution { get { return _Solution; } }

      public void Start() {
        foreach (VSEventSink sink in _Sinks)
          sink.Connect(this);
      }
      public void Stop() {
        foreach (VSEventSink sink in _Sinks)
          sink.Disconnect();
      }

      /// <summary>
      /// Subscribes to one event source of its manager in Start and unsubscribes in Stop.
      /// </summary>
      abstract class VSEventSink {
        VSEventManager _Manager;

        internal void Connect(VSEventManager manager) {
          _Manager = manager;
          Start();
        }
        internal void Disconnect() {
          Stop();
        }

        protected VSEventManager Manager { get { return _Manager; } }
        protected abstract void Start();
        protected abstract void Stop();
        protected abstract string Name { get; }
      }

      /// <summary>
      /// Keeps the host's windows in the order of activation, the active one on top, so that
      /// CloseWindow knows which window comes to the top when the top one closes.
      /// </summary>
      partial class WindowEventSink {
        readonly List<Window> _Windows = new List<Window>();
        WindowEvents _Events;

        protected override void Start() {
          _Events = Manager.DTE.Events.WindowEvents;
          _Events.WindowActivated += ehWindowActivated;
          _Events.WindowActivated += PushWindow;
          _Events.WindowClosing += ehWindowClosing;
          _Events.WindowClosing += CloseWindow;
          _Events.WindowCreated += ehWindowCreated;
          _Events.WindowMoved += ehWindowMoved;
        }
        protected override void Stop() {
          _Events.WindowActivated -= ehWindowActivated;
          _Events.WindowActivated -= PushWindow;
          _Events.WindowClosing -= ehWindowClosing;
          _Events.WindowClosing -= CloseWindow;
          _Events.WindowCreated -= ehWindowCreated;
          _Events.WindowMoved -= ehWindowMoved;
          _Windows.Clear();
        }
        protected override string Name {
          get { return "Window"; }
        }

        void PushWindow(Window gotFocus, Window lostFocus) {
          _Windows.Remove(gotFocus);
          _Windows.Add(gotFocus);
        }
        Window PeekWindow() {
          if (_Windows.Count == 0)
            return null;
          return _Windows[_Windows.Count - 1];
        }
        void RemoveWindow(Window window) {
          _Windows.Remove(window);
        }
      }
    }
  }
}
