using System;
using System.ComponentModel;
using DevExpress.CodeRush.Common;
using DevExpress.CodeRush.SyntaxParser;

namespace DevExpress.CodeRush.StructuralParser
{
	/// <summary>
	/// Represents a MyClass expression.
	/// </summary>
	[Serializable]
	internal class LiteMyClassExpression : LiteThisReferenceExpression, IMyClassExpression
	{
		public LiteMyClassExpression()
		{
		}
		/// <summary>
		/// Copies through the parent, so a cloned MyClass expression keeps its range and name.
		/// </summary>
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options)
		{
			if (source == null)
				return;
			base.CloneDataFrom(source, options);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override LiteElement Clone(ElementCloneOptions options)
		{
			LiteMyClassExpression result = new LiteMyClassExpression();
			result.CloneDataFrom(this, options);
			return result;
		}
		/// <summary>
		/// Keeps the parent's this-reference behaviour but reports its own element type.
		/// </summary>
		public override LanguageElementType ElementType { get { return LanguageElementType.MyClassExpression; } }
	}
}
