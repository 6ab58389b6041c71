/*
 * Read-only view of one undo or redo entry, with its manager and underlying unit.
 */
using System;
using DevExpress.CodeRush.Interop.OLE.Helpers;

namespace DevExpress.ZenmeRix.Undo {
	public interface IUndoRedoAction {
		string Description { get; }
		int Index { get; }
		UndoRedoActionType Type { get; }
		IUndoManager UndoManager { get; }
		Object Object { get; }
		IUndoUnit UndoUnit { get; }
	}
}
