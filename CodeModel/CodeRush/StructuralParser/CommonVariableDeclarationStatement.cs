/*
 * Holds a declaration's type reference and answers type checks against it: each Is overload
 * returns false when no type is set, and otherwise passes the question to the stored type
 * reference.
 */
namespace DevExpress.CodeRush.StructuralParser {
    using System;

    [Serializable]
    class CommonVariableDeclarationStatement : CommonElement, IHasType {
        public CommonVariableDeclarationStatement(string name, LanguageElementType elementType)
            :
            base(name, elementType) {
        }
		public bool Is(string fullTypeName) {
            if (this.Type == null)
                return false;
			return Type.Is(fullTypeName);
		}

		public bool Is(ITypeElement type) {
            if (this.Type == null)
                return false;
            return Type.Is(type);
		}

		public bool Is(System.Type type) {
            if (this.Type == null)
                return false;
            return Type.Is(type);
		}

		public bool Is(ISourceTreeResolver resolver, string fullTypeName) {
            if (this.Type == null)
                return false;
            return Type.Is(resolver, fullTypeName);
		}

		CommonTypeReferenceElement _Type;
		public ITypeReferenceExpression Type {
			get { return _Type; }
			// Any value that is not a CommonTypeReferenceElement is stored as null, so after such
			// an assignment Type reads null and every Is overload returns false.
			set { _Type = value as CommonTypeReferenceElement; }
		}
    }
}
