/*
 * Builds comment text for the language given at construction by passing label and value,
 * concatenated, to the language service; the one-argument form uses an empty value.
 */
using DevExpress.CodeRush.Core;
using EnvDTE;

namespace DevExpress.CodeRush.StructuralParser {
	public class CommentBuilder {
		public string Language { get; private set; }

		public CommentBuilder(string language) {
			Language = language;
		}

		public string GetComment(string label) {
			return GetComment(label, string.Empty);
		}

		public string GetComment(string label, string value) {
			return ParserServices.LanguageService.GetComment(label + value, Language);
		}
	}
}
