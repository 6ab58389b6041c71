/*
 * Rule contract for rewriting language elements, paired with an enum that chooses a single pass, a
 * recursive post-order pass or repeated recursive passes.
 */
namespace DevExpress.CodeRush.StructuralParser {
	public interface ISourceTreeModificationRule {
		bool Supports(LanguageElement element);
		LanguageElement Execute(LanguageElement element);
		SourceTreeEnumerationMode EnumerationMode { get; }
	}

	public enum SourceTreeEnumerationMode {
		SinglePass,
		SingleRecursivePostOrderPass,
		MultiRecursivePass
	}
}
