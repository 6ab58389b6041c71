using System.Drawing;

namespace DevExpress.CodeRush.Core {
  /// <summary>
  /// A bitmap whose transparent colour is the colour of its bottom-left pixel.
  /// </summary>
  public class TransparentBitmap {
    readonly Bitmap _Bitmap;

    public TransparentBitmap(Bitmap bitmap) {
      _Bitmap = bitmap;
    }
    public Bitmap Bitmap { get { return _Bitmap; } }
    public Color TransparentColor { get { return _Bitmap.GetPixel(0, _Bitmap.Height - 1); } }
  }
}
