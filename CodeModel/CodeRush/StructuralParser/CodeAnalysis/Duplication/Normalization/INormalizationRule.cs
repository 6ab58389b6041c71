/*
 * Rule contract in which Supports filters elements, Execute returns the resulting element, and the
 * owning normalizer is assignable.
 */
namespace DevExpress.CodeRush.StructuralParser.CodeAnalysis.Duplication.Normalization {
	public interface INormalizationRule {
		bool Supports(IElement element);
		IElement Execute(IElement element);

		SourceTreeEnumerationMode EnumerationMode { get; }
		SourceTreeNormalizer Normalizer { get; set; }
	}
}
