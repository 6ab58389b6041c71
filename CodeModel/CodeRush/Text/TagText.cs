namespace DevExpress.CodeRush.Text {
	/// <summary>
	/// A piece of text found between a start tag and an end tag (IStringService.RemoveTextTags), or
	/// a line terminator found in text (IStringService.GetLastLineTerminator).
	/// </summary>
	public class TagText {
	}
}
