/*
 * Names the kinds of language elements. No value is given a number, so each name's value is its
 * position in the list, counting from 0 at AddHandler. The last six names are aliases: each takes
 * the value of the name it equals, so ClassElement == Class and both cast to the same int.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.CodeRush.StructuralParser {
	/// <summary>
	/// Kinds of language elements. Some kinds are known under two names (the lite element names and
	/// the code model names); each such pair is one value.
	/// </summary>
	public enum LanguageElementType {
		/// <summary>
		/// AddHandler is 0 and each following name is one more. Inserting a name in the middle
		/// shifts the value of every name after it, which changes any int already stored or
		/// compared for those kinds.
		/// </summary>
		AddHandler, AddressOfExpression, AggregateElementReferenceExpression, AggregateExpression,
		AggregateMethodCallExpression, AliasNamespace, AnonymousConstructorExpression, AnonymousMethodExpression,
		ArgumentDirectionExpression, ArrayCreateExpression, ArrayCreateOperatorExpression,
		ArrayInitializerExpression, ArrayNameModifier, Assignment, AssignmentExpression, Attribute,
		AttributeSection, AttributeTypeReference, AttributeVariableInitializer, AwaitExpression,
		BaseReferenceExpression, BinaryOperatorExpression, Break, CTypeExpression, Case, CaseClause,
		CaseClausesList, CastTargetExpression, CastToBooleanExpression, CastToCharExpression,
		CastToDecimalExpression, CastToIntegerAndRelatedExpression, CastToSingleExpression, CastToStringExpression,
		Catch, Checked, CheckedExpression, Class, ClassTypeParameterConstraint, CollectionInitializerExpression,
		ComplexExpression, ConditionalExpression, ConditionalTypeCast, Const, Constructor, Continue,
		DefaultValueExpression, Delegate, DelegateExpression, DelegateTypeReference, DeleteExpression,
		DirectCastExpression, DoStatement, ElementReferenceExpression, Else, ElseIf, EmptyArgumentExpression,
		EmptyCommaDelimiter, EmptyParens, EmptyStatement, Enum, EnumClass, EnumElement, EnumStruct,
		EqualsExpression, Event, EventAdd, EventRaise, EventRemove, ExtensionMethodParam, Finally, Fixed, For,
		ForEachStatement, FromExpression, FunctionPointerExpression, FunctionPointerTypeReference,
		GenericTypeReferenceExpression, GetXmlNamespaceOperator, GroupByExpression, If, IfOperatorExpression,
		ImplicitVariable, InExpression, Indexer, IndexerExpression, InitializedVariable, Interface, InterfaceClass,
		InterfaceStruct, IntoExpression, IsExpression, IsNotExpression, JoinExpression, JoinIntoExpression,
		LambdaExpression, LambdaFunctionExpression, LambdaImplicitlyTypedParam, LetExpression, Lock,
		LogicalInversion, LogicalOperation, ManagedClass, ManagedStruct, MapExpression, MemberAccessExpression,
		MemberInitializerExpression, Method, MethodCall, MethodCallExpression, MethodReferenceExpression, Module,
		MyClassExpression, NamedTypeParameterConstraint, Namespace, NewTypeParameterConstraint,
		NullCoalescingExpression, ObjectCreationExpression, ObjectInitializerExpression, OrderByExpression,
		OrderingExpression, Parameter, ParenthesizedExpression, ParenthesizedTypeReferenceExpression,
		PointerElementReferenceExpression, PrimitiveExpression, Property, PropertyGet, PropertySet,
		QualifiedAliasExpression, QualifiedElementReferenceExpression, QualifiedNestedReference,
		QualifiedTypeReference, QualifiedTypeReferenceExpression, QueryExpression, QueryIdent, RangeVariable,
		ReDimExpression, RefClass, RefStruct, RelationalOperation, RemoveHandler, Return, SelectExpression,
		ShortInitializeExpression, SizeOfExpression, SourceFile, Statement, Struct, StructTypeParameterConstraint,
		SubRangeTypeReference, Switch, TemplateNonTypeParameter, TemplateParameter, TemplateTypeParameter,
		ThisReferenceExpression, Throw, Try, TypeCastExpression, TypeCheckExpression, TypeOfExpression,
		TypeOfIsExpression, TypeParameter, TypeReferenceExpression, TypedElementReference, UnaryDecrement,
		UnaryIncrement, UnaryOperatorExpression, Unchecked, UncheckedExpression, Union, UsingStatement, ValueClass,
		ValueStruct, Variable, VariableDeclarationStatement, VectorExpression, WhereExpression, WhileStatement,
		With, XmlAttributeReferenceExpression, XmlElementReferenceExpression, XmlExpression, YieldBreak,
		YieldReturn,
		/// <summary>
		/// These names break the alphabetical run above and take the values after YieldReturn, so
		/// ConstructorInitializer is YieldReturn + 1 and XmlText is the highest value.
		/// </summary>
		ConstructorInitializer, ElementList, GenericModifier, MethodPrototype, SnippetCodeElement, SnippetExpression,
		XmlAttribute, XmlDocComment, XmlDocElement, XmlText,
		/// <summary>
		/// Aliases add no new value. A switch with case labels for both Class and ClassElement does
		/// not compile, because the two labels are the same value. Enum.GetName or ToString for
		/// such a value may give either name.
		/// </summary>
		ClassElement = Class, StructElement = Struct, InterfaceElement = Interface, EnumerationElement = Enum,
		/// <summary>
		/// ConstVariable equals Const, so Enum.Parse of "ConstVariable" and of "Const" gives the
		/// same value.
		/// </summary>
		ModuleElement = Module, ConstVariable = Const
	}
}
