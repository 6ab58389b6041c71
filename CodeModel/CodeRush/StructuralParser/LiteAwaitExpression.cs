/*
 * Models an await expression as a node with one optional child, the awaited expression. The
 * SourceExpression setter is the single place that stores the child and makes this node its
 * parent. Cloning, reading and child replacement all go through that setter. Serialization writes
 * the child after the base data, and ReadData reads it back in that same order.
 */
using System.Collections.Generic;
using System.IO;
using DevExpress.CodeRush.Common;
using DevExpress.CodeRush.SyntaxParser;

namespace DevExpress.CodeRush.StructuralParser
{
	/// <summary>
	/// Represents an await expression.
	/// </summary>
	internal class LiteAwaitExpression : LiteExpression, IAwaitExpression
	{
		#region Private Variables
		/// <summary>
		/// Null when the await has no operand; each method checks this before visiting or yielding
		/// it.
		/// </summary>
		private LiteExpression _SourceExpression;	//	Can be null
		#endregion
		#region Constructors
		public LiteAwaitExpression()
		{
		}
		public LiteAwaitExpression(LiteExpression sourceExpression)
			: this()
		{
			SourceExpression = sourceExpression;
		}
		#endregion
		#region Public Methods
		public override LiteElement Clone(ElementCloneOptions options)
		{
			LiteAwaitExpression result = new LiteAwaitExpression();
			result.CloneDataFrom(this, options);
			return result;
		}
		public override IElement Resolve(ISourceTreeResolver resolver)
		{
			return resolver != null ? resolver.Resolve(this) : null;
		}
		public override void WriteData(BinaryWriter writer)
		{
			base.WriteData(writer);
			Write(writer, _SourceExpression);
		}
		public override void ReadData(BinaryReader reader)
		{
			base.ReadData(reader);
			SourceExpression = (LiteExpression)Read(reader, FirstSourceFile);
		}
		#endregion
		#region Protected Methods
		public override void ReplaceChild(LiteElement oldElement, LiteElement newElement)
		{
			// Only the current operand can be replaced; any other element is ignored. A
			// replacement that is not a LiteExpression sets the operand to null.
			if (oldElement == _SourceExpression)
				SourceExpression = newElement as LiteExpression;
		}
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options)
		{
			if (source == null)
				return;
			base.CloneDataFrom(source, options);
			LiteAwaitExpression sourceAwaitExpression = source as LiteAwaitExpression;
			// The operand is cloned and assigned through the setter, so the copy belongs to this
			// new node and its parent points here.
			if (sourceAwaitExpression != null && sourceAwaitExpression._SourceExpression != null)
				SourceExpression = sourceAwaitExpression._SourceExpression.Clone(options) as LiteExpression;
		}
		protected override void Accept(IElementVisitor visitor)
		{
			if (_SourceExpression != null)
				visitor.Visit(_SourceExpression);
		}
		protected override IEnumerable<IElement> GetAllChildren()
		{
			if (_SourceExpression != null)
				yield return _SourceExpression;
		}
		#endregion

		#region IAwaitExpression Members
		/// <summary>
		/// Gets or sets the expression that follows the await keyword.
		/// </summary>
		public LiteExpression SourceExpression
		{
			get { return _SourceExpression; }
			set
			{
				_SourceExpression = value;
				if (_SourceExpression == null)
					return;
				_SourceExpression.SetParent(this);
			}
		}
		#endregion
		#region IElement Members
		public override LanguageElementType ElementType { get { return LanguageElementType.AwaitExpression; } }
		public override int ImageIndex { get { return 0; } }
		IExpression IAwaitExpression.SourceExpression { get { return _SourceExpression; } }
		#endregion
	}



}
