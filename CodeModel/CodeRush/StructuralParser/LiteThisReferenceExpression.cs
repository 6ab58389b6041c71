/*
 * Leaf expression for a reference to the current instance that carries only a name string. It has
 * no children, so visiting and child replacement do nothing. Resolution is passed to the given
 * resolver. Clone builds a new instance and copies into it through CloneDataFrom.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using DevExpress.CodeRush.Common;
using DevExpress.CodeRush.SyntaxParser;

namespace DevExpress.CodeRush.StructuralParser
{
	/// <summary>
	/// Represents a reference to the current instance.
	/// </summary>
	[Serializable]
	internal class LiteThisReferenceExpression : LiteExpression, IThisReferenceExpression
	{
		/// <summary>
		/// Set only by the constructor, the Name property or cloning; WriteData and ReadData add
		/// nothing beyond the base data.
		/// </summary>
		private string _Name;

		public LiteThisReferenceExpression()
		{
		}
		public LiteThisReferenceExpression(string name)
		{
			_Name = name;
		}

		protected override void Accept(IElementVisitor visitor)
		{
		}
		protected override IEnumerable<IElement> GetAllChildren()
		{
			yield break;
		}
		/// <summary>
		/// Copies the base data, then the name, which is taken only from another this-reference.
		/// </summary>
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options)
		{
			if (source == null)
				return;

			base.CloneDataFrom(source, options);
			if (source is LiteThisReferenceExpression)
				_Name = source.Name;
		}
		public override void ReplaceChild(LiteElement oldElement, LiteElement newElement)
		{
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override LiteElement Clone(ElementCloneOptions options)
		{
			// The parameterless constructor leaves the name null until CloneDataFrom copies it in.
			LiteThisReferenceExpression result = new LiteThisReferenceExpression();
			result.CloneDataFrom(this, options);
			return result;
		}
		public override IElement Resolve(ISourceTreeResolver resolver)
		{
			// Returns null when no resolver is given.
			return resolver != null ? resolver.Resolve(this) : null;
		}
		public override void WriteData(BinaryWriter writer)
		{
			base.WriteData(writer);
		}
		public override void ReadData(BinaryReader reader)
		{
			base.ReadData(reader);
		}
		public override string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.ThisReferenceExpression; } }
		public override int ImageIndex { get { return (int)ImageListTwoIndexes.This; } }
	}
}
