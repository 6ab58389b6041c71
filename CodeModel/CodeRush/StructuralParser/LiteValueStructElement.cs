/*
 * Adds a value-struct variant of LiteStructElement that reports ValueStruct as its element type
 * and inherits image index 49; its data and serialization are those of the base.
 */
using System;
using System.IO;
namespace DevExpress.CodeRush.StructuralParser {
	[Serializable]
	internal class LiteValueStructElement : LiteStructElement, IValueStructElement, IStructElement, ITypeElement, IMemberElement, IHasAttributes, IGenericElement, IElement {
		public LiteValueStructElement() : base() { }
		public LiteValueStructElement(string name) : base(name) { }
		#region Clone
		public override LiteElement Clone(ElementCloneOptions options) {
			// The clone is a LiteValueStructElement, so it keeps the ValueStruct kind.
			LiteValueStructElement clone = new LiteValueStructElement();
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

		public override LanguageElementType ElementType { get { return LanguageElementType.ValueStruct; } }

	}
}
