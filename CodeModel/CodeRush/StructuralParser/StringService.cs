/*
 * Implements the parser's string service with a null-or-empty test that defers to the framework
 * and the trimming of one trailing line break. The two-character Windows break is checked before a
 * lone '\n' or '\r' so that it is removed whole. The class keeps no fields, so calls do not depend
 * on one another.
 */
using System;
using DevExpress.CodeRush.Text;

namespace DevExpress.CodeRush.StructuralParser {
	/// <summary>
	/// The plug-in's text helpers. IsNullOrEmpty and RemoveLastLineTerminator work; the other
	/// members throw NotImplementedException.
	/// </summary>
	public class StringService : IStringService {
		public bool IsNullOrEmpty(string value) {
			// Both null and "" give true; a string of only spaces gives false, because nothing is
			// trimmed.
			return string.IsNullOrEmpty(value);
		}
		/// <summary>
		/// Removes one "\r\n", "\n" or "\r" from the end of s; other text comes back unchanged.
		/// </summary>
		public string RemoveLastLineTerminator(string s) {
			// The "\r\n" check must come first: if the single-character test ran first, "a\r\n"
			// would lose only its '\n' and return "a\r". A null s throws NullReferenceException
			// here, since EndsWith is called on it directly.
			if (s.EndsWith("\r\n"))
				return s.Substring(0, s.Length - 2);
			// Only one terminator is removed per call: "a\n\n" becomes "a\n", and "a\n\r" loses
			// just the '\r'.
			if (s.EndsWith("\n") || s.EndsWith("\r"))
				return s.Substring(0, s.Length - 1);
			// This also covers the empty string, which is returned as it is.
			return s;
		}

		public string[] SplitLines(string text) {
			throw new NotImplementedException();
		}
		public bool EndsWithLineTerminator(string s) {
			throw new NotImplementedException();
		}
		public int GetLastLineTerminatorIndex(string s) {
			throw new NotImplementedException();
		}
		public TagText GetLastLineTerminator(string s) {
			throw new NotImplementedException();
		}
		public int GetLineLength(string text, int line) {
			throw new NotImplementedException();
		}
		public int CountLines(string text) {
			throw new NotImplementedException();
		}
		public string[] SplitLines(string text, bool removeLastIfEmpty) {
			throw new NotImplementedException();
		}
		public void SplitCodeLine(string textLine, int offset, out string leftText, out string rightText) {
			throw new NotImplementedException();
		}
		public string GetText(string text, SourceRange range) {
			throw new NotImplementedException();
		}
		public string[] FillArray(string text, int length) {
			throw new NotImplementedException();
		}
		public string SetText(string fileText, SourceRange[] ranges, string text) {
			throw new NotImplementedException();
		}
		public string SetText(string fileText, SourceRange[] ranges, string text, out SourceRange[] newRanges) {
			throw new NotImplementedException();
		}
		public string RemoveText(string text, SourcePoint startPoint, SourcePoint endPoint) {
			throw new NotImplementedException();
		}
		public string PasteText(string text, int line, int offset, string value) {
			throw new NotImplementedException();
		}
		public string PasteText(string text, SourcePoint pastePoint, string value) {
			throw new NotImplementedException();
		}
		public SourceRange ToSourceRange(string text, int startIndex, int endIndex) {
			throw new NotImplementedException();
		}
		public SourcePoint ToSourcePoint(string text, int index) {
			throw new NotImplementedException();
		}
		public int ToIndex(string text, SourcePoint point) {
			throw new NotImplementedException();
		}
		public TagText[] RemoveTextTags(ref string value, string startTag, string endTag) {
			throw new NotImplementedException();
		}
		public int GetClosingWhiteSpaceCharCount(string text) {
			throw new NotImplementedException();
		}
	}
}
