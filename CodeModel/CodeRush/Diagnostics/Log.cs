using System;

namespace DevExpress.CodeRush.Diagnostics {
  /// <summary>
  /// The same log as Diagnostics.Core.Log, for the code that imports this namespace.
  /// </summary>
  public static class Log {
    public static void SendException(Exception ex) {
      Core.Log.SendException(ex);
    }
    public static void SendErrorWithStackTrace(string message) {
      Core.Log.SendErrorWithStackTrace(message);
    }
  }
}
