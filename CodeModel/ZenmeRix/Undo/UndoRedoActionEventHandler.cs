/*
 * Callback signatures for undo/redo action events. Unlike the usual .NET handler pattern, they
 * take only the event arguments and no sender.
 */
namespace DevExpress.ZenmeRix.Undo {
	public delegate void UndoRedoActionCancelledEventHandler(UndoRedoActionCancelledEventArgs ea);
	public delegate void UndoRedoActionExecutedEventHandler(UndoRedoActionExecutedEventArgs ea);
	public delegate void UndoRedoActionExecutingEventHandler(UndoRedoActionExecutingEventArgs ea);
}
