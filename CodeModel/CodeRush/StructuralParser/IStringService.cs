/*
 * Text utilities for splitting and counting lines, converting between flat indexes and SourcePoint
 * or SourceRange positions, and editing text by range or point.
 */
using DevExpress.CodeRush.Text;

namespace DevExpress.CodeRush.StructuralParser {
	public interface IStringService {
		bool IsNullOrEmpty(string value);
		string[] SplitLines(string text);
		bool EndsWithLineTerminator(string s);
		int GetLastLineTerminatorIndex(string s);
		TagText GetLastLineTerminator(string s);
		int GetLineLength(string text, int line);
		int CountLines(string text);
		string[] SplitLines(string text, bool removeLastIfEmpty);
		void SplitCodeLine(string textLine, int offset, out string leftText, out string rightText);
		string GetText(string text, SourceRange range);
		string[] FillArray(string text, int length);
		string SetText(string fileText, SourceRange[] ranges, string text);
		/// <summary>
		/// This SetText overload also reports, through newRanges, the ranges as they stand after
		/// the edit.
		/// </summary>
		string SetText(string fileText, SourceRange[] ranges, string text, out SourceRange[] newRanges);
		string RemoveText(string text, SourcePoint startPoint, SourcePoint endPoint);
		string PasteText(string text, int line, int offset, string value);
		string PasteText(string text, SourcePoint pastePoint, string value);
		SourceRange ToSourceRange(string text, int startIndex, int endIndex);
		SourcePoint ToSourcePoint(string text, int index);
		int ToIndex(string text, SourcePoint point);
		/// <summary>
		/// value is passed by ref, so the caller's string variable can be replaced, while the tags
		/// found come back as a TagText array.
		/// </summary>
		TagText[] RemoveTextTags(ref string value, string startTag, string endTag);
		int GetClosingWhiteSpaceCharCount(string text);
		string RemoveLastLineTerminator(string s);
	}
}
