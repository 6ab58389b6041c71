// Stand-in for a window of the host IDE (EnvDTE.Window): it has a caption and a place, and tells
// its HostDTE when it is activated, moved or closed, which raises the window events. The rest of
// the interface throws NotImplementedException.
using System;
using EnvDTE;

namespace Host
{
    public class HostWindow : Window
    {
        readonly HostDTE _Host;
        int _Left, _Top, _Width = 400, _Height = 300;

        internal HostWindow(HostDTE host, string caption)
        {
            _Host = host;
            Caption = caption;
        }

        public string Caption { get; set; }
        public DTE DTE => _Host;
        public void Activate() => _Host.ActivateWindow(this);
        /// <summary>
        /// SaveChanges is ignored here, so nothing is saved or prompted, whereas the IDE's
        /// Window.Close saves, discards or prompts as that argument asks.
        /// </summary>
        public void Close(vsSaveChanges SaveChanges = vsSaveChanges.vsSaveChangesNo) => _Host.CloseWindow(this);

        /// <summary>Each change of place or size raises WindowMoved.</summary>
        public int Left { get => _Left; set { _Left = value; _Host.MoveWindow(this); } }
        public int Top { get => _Top; set { _Top = value; _Host.MoveWindow(this); } }
        public int Width { get => _Width; set { _Width = value; _Host.MoveWindow(this); } }
        public int Height { get => _Height; set { _Height = value; _Host.MoveWindow(this); } }

        public Windows Collection => throw new NotImplementedException();
        public bool Visible { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public vsWindowState WindowState { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public vsWindowType Type => throw new NotImplementedException();
        public LinkedWindows LinkedWindows => throw new NotImplementedException();
        public Window LinkedWindowFrame => throw new NotImplementedException();
        public IntPtr HWnd => throw new NotImplementedException();
        public string Kind => throw new NotImplementedException();
        public string ObjectKind => throw new NotImplementedException();
        public object Object => throw new NotImplementedException();
        public object get_DocumentData(string bstrWhichData) => throw new NotImplementedException();
        public ProjectItem ProjectItem => throw new NotImplementedException();
        public Project Project => throw new NotImplementedException();
        public Document Document => throw new NotImplementedException();
        public object Selection => throw new NotImplementedException();
        public bool Linkable { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool IsFloating { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public bool AutoHides { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public ContextAttributes ContextAttributes => throw new NotImplementedException();
        public void SetFocus() => throw new NotImplementedException();
        public void SetKind(vsWindowType eKind) => throw new NotImplementedException();
        public void Detach() => throw new NotImplementedException();
        public void Attach(IntPtr lWindowHandle) => throw new NotImplementedException();
        public void SetSelectionContainer(ref object[] Objects) => throw new NotImplementedException();
        public void SetTabPicture(object Picture) => throw new NotImplementedException();
    }
}
