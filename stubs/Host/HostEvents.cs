// Stand-in for the host IDE's event hub (EnvDTE.Events) and its window events (EnvDTE.WindowEvents):
// one WindowEvents object for all windows, raised by HostDTE. The other event sources of the
// interface throw NotImplementedException.
using System;
using EnvDTE;

namespace Host
{
    public class HostEvents : Events
    {
        internal readonly HostWindowEvents WindowEvents = new HostWindowEvents();

        /// <summary>
        /// WindowFilter is ignored, so every caller gets the one shared object with the events of
        /// all windows, whereas the IDE limits the events to the given window when a filter is
        /// passed.
        /// </summary>
        public WindowEvents get_WindowEvents(Window WindowFilter = null) => WindowEvents;

        public CommandBarEvents get_CommandBarEvents(object CommandBarControl) => throw new NotImplementedException();
        public CommandEvents get_CommandEvents(string Guid, int ID) => throw new NotImplementedException();
        public SelectionEvents SelectionEvents => throw new NotImplementedException();
        public SolutionEvents SolutionEvents => throw new NotImplementedException();
        public BuildEvents BuildEvents => throw new NotImplementedException();
        public OutputWindowEvents get_OutputWindowEvents(string Pane) => throw new NotImplementedException();
        public FindEvents FindEvents => throw new NotImplementedException();
        public TaskListEvents get_TaskListEvents(string Filter) => throw new NotImplementedException();
        public DTEEvents DTEEvents => throw new NotImplementedException();
        public DocumentEvents get_DocumentEvents(Document Document) => throw new NotImplementedException();
        public ProjectItemsEvents SolutionItemsEvents => throw new NotImplementedException();
        public ProjectItemsEvents MiscFilesEvents => throw new NotImplementedException();
        public DebuggerEvents DebuggerEvents => throw new NotImplementedException();
        public TextEditorEvents get_TextEditorEvents(TextDocument TextDocumentFilter) => throw new NotImplementedException();
        public object GetObject(string Name) => throw new NotImplementedException();
    }

    public class HostWindowEvents : WindowEvents
    {
        public event _dispWindowEvents_WindowActivatedEventHandler WindowActivated;
        public event _dispWindowEvents_WindowClosingEventHandler WindowClosing;
        public event _dispWindowEvents_WindowCreatedEventHandler WindowCreated;
        public event _dispWindowEvents_WindowMovedEventHandler WindowMoved;

        internal void RaiseWindowActivated(Window gotFocus, Window lostFocus) => WindowActivated?.Invoke(gotFocus, lostFocus);
        internal void RaiseWindowClosing(Window window) => WindowClosing?.Invoke(window);
        internal void RaiseWindowCreated(Window window) => WindowCreated?.Invoke(window);
        internal void RaiseWindowMoved(Window window, int top, int left, int width, int height) => WindowMoved?.Invoke(window, top, left, width, height);
    }
}
