/*
 * Defines a structural-parser element that reports LanguageElementType.EmptyCommaDelimiter, plus
 * an obsolete subclass; each Clone creates a fresh instance of its own type and copies element
 * data into it through CloneDataFrom.
 */
namespace DevExpress.CodeRush.StructuralParser {
	public class EmptyCommaDelimiter : LanguageElement {
		#region Methods
		#region Internal
		public override BaseElement Clone(DevExpress.CodeRush.StructuralParser.ElementCloneOptions options) {
			EmptyCommaDelimiter clone = new EmptyCommaDelimiter();
			clone.CloneDataFrom(this, options);
			return clone;
		}
		#endregion
		#endregion
		#region Properties
		#region Public
		public override LanguageElementType ElementType { get { return LanguageElementType.EmptyCommaDelimiter; } }
		#endregion
		#endregion
	}
	[System.Obsolete("Use EmptyCommaDelimiter instead.")]
	public class EmptyCommaDelimeter : EmptyCommaDelimiter {
		/// <summary>
		/// Overridden so a clone stays the obsolete subtype; the inherited Clone would return a
		/// plain EmptyCommaDelimiter.
		/// </summary>
		public override BaseElement Clone(ElementCloneOptions options) {
			EmptyCommaDelimeter clone = new EmptyCommaDelimeter();
			clone.CloneDataFrom(this, options);
			return clone;
		}
	}
}
