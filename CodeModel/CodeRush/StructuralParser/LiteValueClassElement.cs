/*
 * Adds a value-class variant of LiteClassElement that changes only the reported element type, to
 * ValueClass; its state, serialization and cloning logic come from the base.
 */
using System;
using System.IO;
namespace DevExpress.CodeRush.StructuralParser {
	[Serializable]
	internal class LiteValueClassElement : LiteClassElement, IValueClassElement, IClassElement, ITypeElement, IMemberElement, IHasAttributes, IGenericElement, IElement {
		public LiteValueClassElement() : base() { }
		public LiteValueClassElement(string name) : base(name) { }
		#region Clone
		public override LiteElement Clone(ElementCloneOptions options) {
			// Cloning into a LiteValueClassElement keeps the copy's element type ValueClass rather
			// than Class.
			LiteValueClassElement clone = new LiteValueClassElement();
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

		public override LanguageElementType ElementType { get { return LanguageElementType.ValueClass; } }

	}
}
