using System;

namespace DevExpress.ZenmeRix.Undo {
	/// <summary>
	/// Event args of the undo handlers in UndoRedoActionEventHandler.cs.
	/// </summary>
	public class UndoRedoActionCancelledEventArgs : EventArgs {
	}
	public class UndoRedoActionExecutedEventArgs : EventArgs {
	}
	public class UndoRedoActionExecutingEventArgs : EventArgs {
	}
}
