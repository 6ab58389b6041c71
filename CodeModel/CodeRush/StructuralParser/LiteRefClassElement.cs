/*
 * Adds a class element variant that differs from LiteClassElement only by reporting RefClass as
 * its element type; its data and serialization come from the base.
 */
using System;
using System.IO;
namespace DevExpress.CodeRush.StructuralParser {
	[Serializable]
	internal class LiteRefClassElement : LiteClassElement, IRefClassElement, IClassElement, ITypeElement, IMemberElement, IHasAttributes, IGenericElement, IElement {
		public LiteRefClassElement() : base() { }
		public LiteRefClassElement(string name) : base(name) { }
		#region Clone
		public override LiteElement Clone(ElementCloneOptions options) {
			// Creating a LiteRefClassElement here keeps the copy's element type RefClass.
			LiteRefClassElement clone = new LiteRefClassElement();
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

		public override LanguageElementType ElementType { get { return LanguageElementType.RefClass; } }

	}
}
