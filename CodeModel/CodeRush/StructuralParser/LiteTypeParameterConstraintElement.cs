/*
 * Provides the abstract base for type parameter constraint elements, plus the class constraint
 * kind. The base adds no state and only forwards serialization to LiteSolidElement. The class
 * constraint holds no data either, so it has no children, ignores visits and replacements, and its
 * clone copies only base data into a fresh instance.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
namespace DevExpress.CodeRush.StructuralParser {
	[Serializable]
	internal abstract class LiteTypeParameterConstraintElement : LiteSolidElement, ITypeParameterConstraint, IElement {
		public LiteTypeParameterConstraintElement() : base() { }
		#region Serialization
		public override void WriteData(BinaryWriter writer) {
			base.WriteData(writer);
		}
		public override void ReadData(BinaryReader reader) {
			base.ReadData(reader);
		}
		#endregion
	}
	[Serializable]
	internal class LiteClassTypeParameterConstraintElement : LiteTypeParameterConstraintElement, IClassTypeParameterConstraint, ITypeParameterConstraint, IElement {
		public LiteClassTypeParameterConstraintElement() : base() { }
		protected override IEnumerable<IElement> GetAllChildren() {
			yield break;
		}
		protected override void Accept(IElementVisitor visitor) {
			//NOP
		}
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options) {
			// A null source is ignored, leaving the clone with its default state.
			if(source == null) return;
			base.CloneDataFrom(source, options);
		}
		#region Modify
		public override void ReplaceChild(LiteElement oldElement, LiteElement newElement) { }
		#endregion
		#region Clone
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override LiteElement Clone(ElementCloneOptions options) {
			LiteClassTypeParameterConstraintElement clone = new LiteClassTypeParameterConstraintElement();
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

		public override LanguageElementType ElementType { get { return LanguageElementType.ClassTypeParameterConstraint; } }

		public override int ImageIndex { get { return 58; } }
	}
}
