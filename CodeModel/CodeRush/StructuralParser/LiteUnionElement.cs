/*
 * Adds a union type element built on LiteClassElement that differs only in reporting Union as its
 * element type; its data and serialization come from the base.
 */
using System;
using System.IO;
namespace DevExpress.CodeRush.StructuralParser {
	[Serializable]
	internal class LiteUnionElement : LiteClassElement, IUnionElement, ITypeElement, IMemberElement, IHasAttributes, IGenericElement, IElement {
		public LiteUnionElement() : base() { }
		public LiteUnionElement(string name) : base(name) { }
		#region Clone
		public override LiteElement Clone(ElementCloneOptions options) {
			// A LiteUnionElement instance is created so that the copy still reports Union.
			LiteUnionElement clone = new LiteUnionElement();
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

		public override LanguageElementType ElementType { get { return LanguageElementType.Union; } }

	}
}
