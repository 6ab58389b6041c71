using System.Drawing;
using DevExpress.ZenmeRix.Controls.XtraEditors;

namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// A label sized to its text and to the image before it.
  /// </summary>
  public class ZenmeRixLabel : LabelControl {
    public ZenmeRixLabel() {
      AutoSize = true;
      AutoSizeMode = LabelAutoSizeMode.Horizontal;
      ImageAlignToText = ImageAlignToText.LeftTop;
    }

    public new Image Image {
      get { return Appearance.Image; }
      set { Appearance.Image = value; }
    }
  }
}
