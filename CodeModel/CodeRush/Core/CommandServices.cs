using System;
using System.Collections.Generic;

namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// Runs the plug-in's commands by name; a command gets its parameter text, or null when it is
  /// run without one.
  /// </summary>
  public class CommandServices {
    readonly Dictionary<string, Action<string>> _Commands = new Dictionary<string, Action<string>>();

    internal void Register(string name, Action<string> command) {
      _Commands[name] = command;
    }
    public void Execute(string name) {
      Execute(name, null);
    }
    public void Execute(string name, string parameters) {
      _Commands[name](parameters);
    }
  }
}
