/*
 * Byte-sized tags for metadata element kinds and type reference expressions, with 42 members
 * numbered 0 to 41 by position.
 */
namespace DevExpress.CodeRush.StructuralParser {
	/// <summary>
	/// The values are implicit, so inserting a member shifts every later value. This matters
	/// wherever the byte value is stored or compared instead of the name.
	/// </summary>
	public enum LiteMetaDataElementType : byte {
		None,
		NamespaceElement,
		ClassElement,
		TypeParameterElement,
		TypeElement,
		ModuleElement,
		StructElement,
		InterfaceElement,
		AttributeElement,
		ProcedureElement,
		ProcedurePrototype,
		DelegateElement,
		PropertyElement,
		EnumerationElement,
		ConstructorElement,
		ConstructorPrototype,
		DestructorElement,
		DestructorPrototype,
		FinalizerElement,
		FinalizerPrototype,
		EnumElement,
		EventElement,
		FieldElement,
		FunctionElement,
		FunctionPrototype,
		IndexerPropertyElement,
		MethodElement,
		ParameterElement,
		OptionalParameterElement,
		ArrayTypeReferenceExpression,
		QualifiedGenericTypeReferenceExpression,
		QualifiedTypeReferenceExpression,
		SimpleGenericTypeReferenceExpression,
		SimpleTypeReferenceExpression,
		PointerTypeReferenceExpression,
		ConstElement,
		DynamicTypeReferenceExpression,
		PrimitiveExpression,
		TruePrimitiveExpression,
		FalsePrimitiveExpression,
		TypeParameterConstraintElement,
		NamedTypeParameterConstraintElement
	}
}
