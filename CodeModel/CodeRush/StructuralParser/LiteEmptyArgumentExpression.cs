/*
 * Leaf node for an argument position left blank. It has no children, so visiting, child
 * enumeration and replacement do nothing. Resolution is handed straight to the resolver and gives
 * null when none is passed.
 */
using System.Collections.Generic;
using DevExpress.CodeRush.Common;

namespace DevExpress.CodeRush.StructuralParser
{
	/// <summary>
	/// Represents an empty argument.
	/// </summary>
	internal class LiteEmptyArgumentExpression : LiteExpression, IEmptyArgumentExpression
	{
		#region Protected Methods
		protected override void Accept(IElementVisitor visitor)
		{
		}
		protected override IEnumerable<IElement> GetAllChildren()
		{
			yield break;
		}
		public override void ReplaceChild(LiteElement oldElement, LiteElement newElement)
		{
		}
		#endregion
		#region IElement Members
		public override IElement Resolve(ISourceTreeResolver resolver)
		{
			return resolver != null ? resolver.Resolve(this) : null;
		}
		public override int ImageIndex { get { return (int)ImageListOneIndexes.GenericNull; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.EmptyArgumentExpression; } }

		#endregion
	}
}
