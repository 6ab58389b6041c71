/*
 * Represents a type parameter that also carries an activated type reference, kept as a child whose
 * parent is set to this element. Cloning deep-copies that reference. Serialization writes the
 * reference's source file before the reference itself, so ReadData can read it back with the same
 * file.
 */
using System.ComponentModel;
using System;
using System.IO;
namespace DevExpress.CodeRush.StructuralParser {
	[Serializable]
	internal class LiteActivatedTypeParameterElement : LiteTypeParameterElement {
		/// <summary>
		/// Set only through SetActivatedType, so the parent link stays in step with the field.
		/// </summary>
		LiteTypeReferenceExpression _ActivatedType;
		public LiteActivatedTypeParameterElement() {
		}
		public LiteActivatedTypeParameterElement(string name, LiteTypeReferenceExpression type) : base(name) {
			SetActivatedType(type);
		}
		protected override void CloneDataFrom(LiteElement source, ElementCloneOptions options) {
			if(source == null) return;
			base.CloneDataFrom(source, options);
			if(!(source is LiteActivatedTypeParameterElement)) return;
			LiteActivatedTypeParameterElement typedSource = (LiteActivatedTypeParameterElement)source;
			// A source without an activated type leaves this element's reference as it was.
			if(typedSource._ActivatedType != null)
				SetActivatedType(typedSource._ActivatedType.Clone(options) as LiteTypeReferenceExpression);
		}
		public void SetActivatedType(LiteTypeReferenceExpression type) {
			_ActivatedType = type;
			if(_ActivatedType != null)
				_ActivatedType.SetParent(this);
		}
		#region Clone
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override LiteElement Clone(ElementCloneOptions options) {
			LiteActivatedTypeParameterElement clone = new LiteActivatedTypeParameterElement();
			clone.CloneDataFrom(this, options);
			return clone;
		}
		#endregion
		#region Serialization
		public override void WriteData(BinaryWriter writer) {
			base.WriteData(writer);
			// A null file is still written when there is no activated type, keeping the field
			// order that ReadData expects.
			if(_ActivatedType != null)
				WriteFile(writer, _ActivatedType.FirstSourceFile);
			else
				WriteFile(writer, null);
			LiteElement.Write(writer, _ActivatedType);
		}
		public override void ReadData(BinaryReader reader) {
			base.ReadData(reader);
			SourceFile file = ReadFile(reader) as SourceFile;
			SetActivatedType((LiteTypeReferenceExpression)LiteElement.Read(reader, file));
		}
		#endregion

		public override ITypeReferenceExpression ActivatedType { get { return _ActivatedType; } }

	}//LiteActivatedTypeParameterElement
}
