/*
 * Defines an element with no fields of its own: Clone builds a new EmptyParens and copies
 * inherited data through CloneDataFrom, and ElementType reports LanguageElementType.EmptyParens.
 */
namespace DevExpress.CodeRush.StructuralParser {
	public class EmptyParens : LanguageElement {
		#region Methods
		#region Internal
		public override BaseElement Clone(DevExpress.CodeRush.StructuralParser.ElementCloneOptions options) {
			EmptyParens clone = new EmptyParens();
			clone.CloneDataFrom(this, options);
			return clone;
		}
		#endregion
		#endregion
		#region Properties
		#region Public
		public override LanguageElementType ElementType { get { return LanguageElementType.EmptyParens; } }
		#endregion
		#endregion
	}
}
