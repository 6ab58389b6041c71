/*
 * Tells whether an action undoes or redoes; it has only these two values.
 */
namespace DevExpress.ZenmeRix.Undo {
	public enum UndoRedoActionType {
		UndoAction,
		RedoAction,
	}
}
