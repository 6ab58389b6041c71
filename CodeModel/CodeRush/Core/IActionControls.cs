using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// The content of a hint: a header table and action links, handed out as controls.
  /// </summary>
  public interface IActionControls {
    object TargetObject { get; set; }
    TwoColumnTable HeaderTable { get; }
    List<ActionLink> Links { get; }
    IEnumerable<Control> GetControls();
  }
}
