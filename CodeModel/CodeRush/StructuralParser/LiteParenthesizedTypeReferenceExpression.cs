/*
 * Type reference expression that wraps one inner expression in parentheses and also answers as an
 * IParenthesizedExpression. SetExpression is the single point that stores the inner expression and
 * makes this node its parent. The constructor, the Expression property, cloning, child replacement
 * and ReadData all use it. The inner expression is written after the base data and read back in
 * the same order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.CodeRush.Common;
using System.IO;
using DevExpress.CodeRush.SyntaxParser;

namespace DevExpress.CodeRush.StructuralParser
{
	/// <summary>
	/// Represents a parenthesized type reference expression.
	/// </summary>
	internal class LiteParenthesizedTypeReferenceExpression : LiteTypeReferenceExpression, IParenthesizedExpression
	{
		private LiteExpression _Expression;
		public LiteParenthesizedTypeReferenceExpression()
		{
		}
		public LiteParenthesizedTypeReferenceExpression(LiteExpression expression)
		{
			SetExpression(expression);
		}
		private void SetExpression(LiteExpression expression)
		{
			_Expression = expression;
			if (_Expression == null)
				return;
			_Expression.SetParent(this);
		}
		protected override void Accept(IElementVisitor visitor)
		{
			if (_Expression != null)
				visitor.Visit(_Expression);
		}
		protected override IEnumerable<IElement> GetAllChildren()
		{
			if (_Expression != null)
				yield return _Expression;
		}
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options)
		{
			if (source == null)
				return;

			base.CloneDataFrom(source, options);
			LiteParenthesizedTypeReferenceExpression sourceParenthesizedTypeReferenceExpression = source as LiteParenthesizedTypeReferenceExpression;
			// The inner expression is cloned and set through SetExpression, so the new node owns
			// its own copy with its parent set to the clone.
			if (sourceParenthesizedTypeReferenceExpression._Expression != null)
				SetExpression(sourceParenthesizedTypeReferenceExpression._Expression.Clone(options) as LiteExpression);
		}
		public override void ReplaceChild(LiteElement oldElement, LiteElement newElement)
		{
			// A replacement that is not a LiteExpression leaves the inner expression null.
			if (_Expression == oldElement)
				SetExpression(newElement as LiteExpression);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override LiteElement Clone(ElementCloneOptions options)
		{
			LiteParenthesizedTypeReferenceExpression result = new LiteParenthesizedTypeReferenceExpression();
			result.CloneDataFrom(this, options);
			return result;
		}
		public override IElement Resolve(ISourceTreeResolver resolver)
		{
			// The cast selects the resolver overload for parenthesized expressions, so this node
			// is resolved as one.
			return resolver != null ? resolver.Resolve((IParenthesizedExpression)this) : null;
		}
		public override void WriteData(BinaryWriter writer)
		{
			base.WriteData(writer);
			Write(writer, _Expression);
		}
		public override void ReadData(BinaryReader reader)
		{
			base.ReadData(reader);
			SetExpression((LiteExpression)Read(reader, FirstSourceFile));
		}
		public LiteExpression Expression
		{
			get { return _Expression; }
			set
			{
				SetExpression(value);
			}
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.ParenthesizedTypeReferenceExpression; } }

		#region IParenthesizedExpression Members

		IExpression IParenthesizedExpression.Expression
		{
			get { return _Expression; }
		}

		#endregion

		/// <summary>
		/// The argument is dropped without being stored, so this node never holds type arguments.
		/// </summary>
		public override void AddTypeArgument(ITypeReferenceExpression argument)
		{
			// does not apply
		}
	}
}
