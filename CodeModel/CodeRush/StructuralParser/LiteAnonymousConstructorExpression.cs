/*
 * Lambda node that acts like its anonymous-method base in everything but element type; Clone is
 * overridden so a copy keeps this subclass.
 */
using DevExpress.CodeRush.Common;
using DevExpress.CodeRush.SyntaxParser;

namespace DevExpress.CodeRush.StructuralParser
{
	/// <summary>
	/// Represents a lambda expressed as a constructor.
	/// </summary>
	internal class LiteAnonymousConstructorExpression : LiteAnonymousMethodExpression, IAnonymousConstructorExpression
	{
		public override LiteElement Clone(ElementCloneOptions options)
		{
			LiteAnonymousConstructorExpression result = new LiteAnonymousConstructorExpression();
			result.CloneDataFrom(this, options);
			return result;
		}
		#region IElement members


		public override LanguageElementType ElementType { get { return LanguageElementType.AnonymousConstructorExpression; } }
		#endregion
	}
}
