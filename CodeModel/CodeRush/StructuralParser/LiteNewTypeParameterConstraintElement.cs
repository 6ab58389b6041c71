/*
 * Represents a type parameter constraint with no data beyond its base: it has no children,
 * visiting does nothing, replacement is ignored, and cloning and serialization handle only the
 * base state.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.IO;
namespace DevExpress.CodeRush.StructuralParser {
	[Serializable]
	internal class LiteNewTypeParameterConstraintElement : LiteTypeParameterConstraintElement, INewTypeParameterConstraint {
		public LiteNewTypeParameterConstraintElement() : base() { }
		protected override IEnumerable<IElement> GetAllChildren() {
			yield break;
		}
		protected override void Accept(IElementVisitor visitor) {
			//NOP
		}
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options) {
			// A null source leaves the clone in its default state rather than throwing.
			if(source == null) return;
			base.CloneDataFrom(source, options);
		}
		#region Modify
		/// <summary>
		/// There is nothing to replace, so the call does nothing whatever elements are passed.
		/// </summary>
		public override void ReplaceChild(LiteElement oldElement, LiteElement newElement) { }
		#endregion
		#region Clone
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override LiteElement Clone(ElementCloneOptions options) {
			LiteNewTypeParameterConstraintElement clone = new LiteNewTypeParameterConstraintElement();
			clone.CloneDataFrom(this, options);
			return clone;
		}
		#endregion
		#region Serialization
		public override void WriteData(BinaryWriter writer) {
			base.WriteData(writer);
		}
		public override void ReadData(BinaryReader reader) {
			base.ReadData(reader);
		}
		#endregion

		public override LanguageElementType ElementType { get { return LanguageElementType.NewTypeParameterConstraint; } }

		/// <summary>
		/// Returns the same image index as the other constraint elements.
		/// </summary>
		public override int ImageIndex { get { return 58; } }
	}
}
