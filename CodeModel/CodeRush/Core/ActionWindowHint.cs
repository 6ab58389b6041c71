using System.Windows.Forms;

namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// A small tool window showing the controls of a hint from top to bottom.
  /// </summary>
  public class ActionWindowHint : Form {
    public ActionWindowHint(IActionControls actionControls) {
      FormBorderStyle = FormBorderStyle.FixedToolWindow;
      ShowInTaskbar = false;
      AutoSize = true;
      AutoSizeMode = AutoSizeMode.GrowAndShrink;
      FlowLayoutPanel panel = new FlowLayoutPanel();
      panel.FlowDirection = FlowDirection.TopDown;
      panel.WrapContents = false;
      panel.AutoSize = true;
      foreach (Control control in actionControls.GetControls())
        panel.Controls.Add(control);
      Controls.Add(panel);
    }
  }
}
