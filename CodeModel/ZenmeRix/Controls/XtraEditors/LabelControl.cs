using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.ZenmeRix.Controls.XtraEditors {
  /// <summary>
  /// Where a label's image goes: LeftTop puts it before the text, both starting at the top; with
  /// None the image is not drawn.
  /// </summary>
  public enum ImageAlignToText {
    None,
    LeftTop
  }

  /// <summary>
  /// Horizontal sizes an auto-sized label to its image and one line of text; None keeps its size.
  /// </summary>
  public enum LabelAutoSizeMode {
    None,
    Horizontal
  }

  public class LabelAppearance {
    public Image Image { get; set; }
    public ContentAlignment ImageAlign { get; set; }
  }

  /// <summary>
  /// Where the label draws its image and its text, in client coordinates.
  /// </summary>
  public class LabelViewInfo {
    public Rectangle ImageRect { get; internal set; }
    public Rectangle TextRect { get; internal set; }
  }

  /// <summary>
  /// A label that draws an image and one line of text itself, so that the text's place
  /// (ViewInfo.TextRect) is known, and shows ToolTip when hovered.
  /// </summary>
  public class LabelControl : Label {
    const TextFormatFlags TextFlags = TextFormatFlags.NoPadding | TextFormatFlags.SingleLine;
    readonly LabelAppearance _Appearance = new LabelAppearance();
    readonly LabelViewInfo _ViewInfo = new LabelViewInfo();
    string _ToolTip;
    System.Windows.Forms.ToolTip _ToolTipWindow;

    public LabelAppearance Appearance { get { return _Appearance; } }
    public ImageAlignToText ImageAlignToText { get; set; }
    public LabelAutoSizeMode AutoSizeMode { get; set; }

    public string ToolTip {
      get { return _ToolTip; }
      set {
        _ToolTip = value;
        if (_ToolTipWindow == null)
          _ToolTipWindow = new System.Windows.Forms.ToolTip();
        _ToolTipWindow.SetToolTip(this, value);
      }
    }

    /// <summary>
    /// Worked out anew on each read, from the current padding, image, text and font.
    /// </summary>
    protected LabelViewInfo ViewInfo {
      get {
        Image image = Appearance.Image;
        Point textLocation = new Point(Padding.Left, Padding.Top);
        Rectangle imageRect = Rectangle.Empty;
        if (image != null && ImageAlignToText == ImageAlignToText.LeftTop) {
          imageRect = new Rectangle(textLocation, image.Size);
          textLocation.X = imageRect.Right;
        }
        _ViewInfo.ImageRect = imageRect;
        _ViewInfo.TextRect = new Rectangle(textLocation, TextRenderer.MeasureText(Text, Font, Size.Empty, TextFlags));
        return _ViewInfo;
      }
    }

    public override Size GetPreferredSize(Size proposedSize) {
      if (AutoSizeMode != LabelAutoSizeMode.Horizontal)
        return Size;
      LabelViewInfo viewInfo = ViewInfo;
      return new Size(viewInfo.TextRect.Right + Padding.Right, Math.Max(viewInfo.TextRect.Bottom, viewInfo.ImageRect.Bottom) + Padding.Bottom);
    }

    /// <summary>
    /// Label's own painting is left out, as it would draw the text a second time at its own place.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) {
      LabelViewInfo viewInfo = ViewInfo;
      if (Appearance.Image != null)
        e.Graphics.DrawImage(Appearance.Image, viewInfo.ImageRect);
      TextRenderer.DrawText(e.Graphics, Text, Font, viewInfo.TextRect, ForeColor, TextFlags);
    }
  }
}
