/*
 * Holds one row of an action header: a left text with an optional image and a right text, read
 * back through get-only properties, with one constructor able to make the image's background
 * transparent.
 */
using System.Drawing;

namespace DevExpress.CodeRush.Core { 
 public class ActionHeaderRowInfo {
    private string _LeftSide;
    private string _RightSide;
    private Image _LeftImage;
    public ActionHeaderRowInfo(string leftSideText, string rightSideText) {
      _LeftSide = leftSideText;
      _RightSide = rightSideText;
    }
    public ActionHeaderRowInfo(string leftSideText, Image leftImage, string rightSideText)
      : this(leftSideText, rightSideText)
    {
      _LeftImage = leftImage;
    }

    public ActionHeaderRowInfo(string leftSideText, Image leftImage, bool needTransparent, string rightSideText)
      : this(leftSideText, leftImage, rightSideText) {
      // Nothing more happens unless transparency is asked for and an image was given, so the image
      // stays exactly as passed.
      if (!needTransparent || !HasLeftImage)
        return;
      // The image is first copied with new Bitmap, then the wrapper's bitmap, made transparent at
      // its TransparentColor, replaces the stored image.
      TransparentBitmap tb = new TransparentBitmap(new Bitmap(LeftImage));
      tb.Bitmap.MakeTransparent(tb.TransparentColor);
      _LeftImage = tb.Bitmap;
    }
    public string LeftSide {
      get { return _LeftSide; }
    }
    public string RighSide {
      get { return _RightSide; }
    }

    public Image LeftImage {
      get { return _LeftImage; }
    }
    public bool HasLeftImage {
      get { return _LeftImage != null; }
    }
  }
}
