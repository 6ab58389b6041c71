// Stand-in for the host IDE's automation object (EnvDTE.DTE): it makes windows, tracks the active
// one and raises the window events through Events.WindowEvents, as the IDE does when its windows
// are created, activated, moved and closed. Only the members the plug-in and its example use work;
// the rest of the interface throws NotImplementedException.
using System;
using EnvDTE;

namespace Host
{
    public class HostDTE : DTE
    {
        readonly HostEvents _Events = new HostEvents();
        Window _ActiveWindow;

        /// <summary>
        /// The version is a fixed string here, and RegistryRoot is built from it; the IDE's DTE
        /// reports the version of the IDE that is running.
        /// </summary>
        public string Version => "17.0";
        public string RegistryRoot => @"Software\Host\" + Version;
        public Events Events => _Events;
        public Window ActiveWindow => _ActiveWindow;

        /// <summary>Opens a window of the IDE; it is not active until activated.</summary>
        public Window CreateWindow(string caption)
        {
            HostWindow window = new HostWindow(this, caption);
            _Events.WindowEvents.RaiseWindowCreated(window);
            return window;
        }

        internal void ActivateWindow(HostWindow window)
        {
            if (_ActiveWindow == window)
                return;
            Window lostFocus = _ActiveWindow;
            _ActiveWindow = window;
            _Events.WindowEvents.RaiseWindowActivated(window, lostFocus);
        }

        /// <summary>Announces the closing; no other window is activated by it.</summary>
        internal void CloseWindow(HostWindow window)
        {
            _Events.WindowEvents.RaiseWindowClosing(window);
            if (_ActiveWindow == window)
                _ActiveWindow = null;
        }

        internal void MoveWindow(HostWindow window)
        {
            _Events.WindowEvents.RaiseWindowMoved(window, window.Top, window.Left, window.Width, window.Height);
        }

        public string Name => throw new NotImplementedException();
        public string FileName => throw new NotImplementedException();
        public object CommandBars => throw new NotImplementedException();
        public Windows Windows => throw new NotImplementedException();
        [Obsolete] public AddIns AddIns => throw new NotImplementedException();
        public Window MainWindow => throw new NotImplementedException();
        public vsDisplay DisplayMode { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public Solution Solution => throw new NotImplementedException();
        public Commands Commands => throw new NotImplementedException();
        public Properties get_Properties(string Category, string Page) => throw new NotImplementedException();
        public SelectedItems SelectedItems => throw new NotImplementedException();
        public string CommandLineArguments => throw new NotImplementedException();
        public bool get_IsOpenFile(string ViewKind, string FileName) => throw new NotImplementedException();
        public DTE DTE => throw new NotImplementedException();
        public int LocaleID => throw new NotImplementedException();
        public WindowConfigurations WindowConfigurations => throw new NotImplementedException();
        public Documents Documents => throw new NotImplementedException();
        public Document ActiveDocument => throw new NotImplementedException();
        public Globals Globals => throw new NotImplementedException();
        public StatusBar StatusBar => throw new NotImplementedException();
        public string FullName => throw new NotImplementedException();
        public bool UserControl { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public ObjectExtenders ObjectExtenders => throw new NotImplementedException();
        public Find Find => throw new NotImplementedException();
        public vsIDEMode Mode => throw new NotImplementedException();
        public ItemOperations ItemOperations => throw new NotImplementedException();
        public UndoContext UndoContext => throw new NotImplementedException();
        public Macros Macros => throw new NotImplementedException();
        public object ActiveSolutionProjects => throw new NotImplementedException();
        public DTE MacrosIDE => throw new NotImplementedException();
        public DTE Application => throw new NotImplementedException();
        public ContextAttributes ContextAttributes => throw new NotImplementedException();
        public SourceControl SourceControl => throw new NotImplementedException();
        public bool SuppressUI { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public Debugger Debugger => throw new NotImplementedException();
        public string Edition => throw new NotImplementedException();
        public void Quit() => throw new NotImplementedException();
        public object GetObject(string Name) => throw new NotImplementedException();
        public Window OpenFile(string ViewKind, string FileName) => throw new NotImplementedException();
        public void ExecuteCommand(string CommandName, string CommandArgs) => throw new NotImplementedException();
        public wizardResult LaunchWizard(string VSZFile, ref object[] ContextParams) => throw new NotImplementedException();
        public string SatelliteDllPath(string Path, string Name) => throw new NotImplementedException();
    }
}
