/*
 * Defines the struct element and its ref-struct variant. Neither stores data of its own: cloning
 * copies base data into a new instance of the same class, and serialization defers to the base. So
 * the classes differ only in the element type they report and, for the struct, the image index.
 */
using System.ComponentModel;
using System;
using System.IO;
namespace DevExpress.CodeRush.StructuralParser {
	[Serializable]
	internal class LiteStructElement : LiteTypeElement, IStructElement, ITypeElement, IMemberElement, IHasAttributes, IGenericElement, IElement {
		public LiteStructElement() : base() { }
		public LiteStructElement(string name) : base(name) { }
		#region Clone
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override LiteElement Clone(ElementCloneOptions options) {
			LiteStructElement clone = new LiteStructElement();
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
		public override LanguageElementType ElementType { get { return LanguageElementType.Struct; } }
		public override int ImageIndex { get { return 49; } }
	}

	[Serializable]
	internal class LiteRefStructElement : LiteStructElement, IRefStructElement, IStructElement, ITypeElement, IMemberElement, IHasAttributes, IGenericElement, IElement {
		public LiteRefStructElement() : base() { }
		public LiteRefStructElement(string name) : base(name) { }
		#region Clone
		public override LiteElement Clone(ElementCloneOptions options) {
			// Creating a LiteRefStructElement keeps the clone's element type RefStruct instead of
			// Struct.
			LiteRefStructElement clone = new LiteRefStructElement();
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

		public override LanguageElementType ElementType { get { return LanguageElementType.RefStruct; } }

	}
}
