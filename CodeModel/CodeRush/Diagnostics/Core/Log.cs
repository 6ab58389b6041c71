/*
 * Passes errors and warnings to System.Diagnostics.Trace, so the configured trace listeners
 * receive them. An exception is written as its ToString text, after the message when one is given.
 */
using System;
using System.Diagnostics;

namespace DevExpress.CodeRush.Diagnostics.Core {
  /// <summary>
  /// Sends the plug-in's errors and warnings to the trace listeners.
  /// </summary>
  public static class Log {
    public static void SendException(Exception ex) {
      Trace.TraceError(ex.ToString());
    }
    public static void SendException(string message, Exception ex) {
      Trace.TraceError(message + Environment.NewLine + ex);
    }
    public static void SendWarning(string format, params object[] args) {
      Trace.TraceWarning(format, args);
    }
    /// <summary>
    /// With no exception at hand, the current call stack is written in place of an exception's own
    /// trace.
    /// </summary>
    public static void SendErrorWithStackTrace(string message) {
      Trace.TraceError(message + Environment.NewLine + Environment.StackTrace);
    }
  }
}
