/*
 * Represents a type parameter constraint that names a type, holding one type reference as its only
 * child. Enumerating children, visiting, replacement, cloning and reading all go through that one
 * field. SetTypeReference keeps the child's parent pointing at this element.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.IO;
namespace DevExpress.CodeRush.StructuralParser {
	[Serializable]
	internal class LiteNamedTypeParameterConstraintElement : LiteTypeParameterConstraintElement, INamedTypeParameterConstraint {
		LiteTypeReferenceExpression _TypeReference;
		public LiteNamedTypeParameterConstraintElement() : base() { }
		public LiteNamedTypeParameterConstraintElement(LiteTypeReferenceExpression typeReference) : base() { SetTypeReference(typeReference); }
		protected override IEnumerable<IElement> GetAllChildren() {
			if(_TypeReference != null)
				yield return _TypeReference;
		}
		/// <summary>
		/// Only the type reference is visited; with no reference the visitor is not called.
		/// </summary>
		protected override void Accept(IElementVisitor visitor) {
			if(_TypeReference != null)
				visitor.Visit(_TypeReference);
		}
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options) {
			if(source == null) return;
			base.CloneDataFrom(source, options);
			if(!(source is LiteNamedTypeParameterConstraintElement)) return;
			LiteNamedTypeParameterConstraintElement typedSource = (LiteNamedTypeParameterConstraintElement)source;
			if(typedSource._TypeReference != null)
				SetTypeReference(typedSource._TypeReference.Clone(options) as LiteTypeReferenceExpression);
		}
		protected void SetTypeReference(LiteTypeReferenceExpression expression) {
			_TypeReference = expression;
			if(_TypeReference != null)
				_TypeReference.SetParent(this);
		}
		#region Modify
		public override void ReplaceChild(LiteElement oldElement, LiteElement newElement) {
			// Only a reference-equal old child is replaced. If the new element is not a
			// LiteTypeReferenceExpression, the as cast gives null and the constraint is left
			// without a type.
			if(_TypeReference == oldElement) SetTypeReference(newElement as LiteTypeReferenceExpression);
		}
		#endregion
		#region Clone
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override LiteElement Clone(ElementCloneOptions options) {
			LiteNamedTypeParameterConstraintElement clone = new LiteNamedTypeParameterConstraintElement();
			clone.CloneDataFrom(this, options);
			return clone;
		}
		#endregion
		#region Serialization
		public override void WriteData(BinaryWriter writer) {
			base.WriteData(writer);
			LiteElement.Write(writer, _TypeReference);
		}
		public override void ReadData(BinaryReader reader) {
			base.ReadData(reader);
			// No source file is written for this reference; it is read with this element's
			// FirstSourceFile as it stands after base.ReadData.
			SetTypeReference((LiteTypeReferenceExpression)LiteElement.Read(reader, FirstSourceFile));
		}
		#endregion

		public override LanguageElementType ElementType { get { return LanguageElementType.NamedTypeParameterConstraint; } }

		public override int ImageIndex { get { return 58; } }
		public ITypeReferenceExpression TypeReference { get { return _TypeReference; } }
	}
}
