namespace DevExpress.CodeRush.Interop.OLE.Helpers {
  /// <summary>
  /// The plug-in's handles on the host's undo manager and on one of its undo units.
  /// </summary>
  public interface IUndoManager {
  }
  public interface IUndoUnit {
  }
}
