/*
 * Defines the read-only contract for navigating the code model. IElement is the common root. Small
 * capability interfaces (IHasType, IWithSource, IWithParameters, IGenericElement, IHasAttributes)
 * are mixed into the declaration, expression and statement interfaces. Collections expose either
 * Count plus an indexer or plain enumeration. Navigation runs down through children and typed
 * properties and up through GetParent, and ISourceTreeResolver maps a few expression kinds to
 * declarations. Apart from IParameterSetter.AddParameter and IElementVisitor.Visit, every member
 * is a getter or a query, and the fat classes in CodeModel.Members.cs build many of the returned
 * collections afresh on each access.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.CodeRush.StructuralParser {
	#region Elements
	/// <summary>
	/// An element of the code model as readers see it, whether lite (cached) or fat (parsed).
	/// </summary>
	public interface IElement {
		string Name { get; }
		LanguageElementType ElementType { get; }
		TextRange FirstRange { get; }
		SourceRange FirstNameRange { get; }
		bool IsFakeNode { get; }
		IElementCollection Children { get; }
		IElementCollection CodeChildren { get; }
		IEnumerable<IElement> AllChildren { get; }
		/// <summary>
		/// The shown fat classes call this with LanguageElementType.SourceFile or Namespace and
		/// treat a null result as "no such ancestor". Method.InReferencedAssembly depends on that
		/// null.
		/// </summary>
		IElement GetParent(LanguageElementType elementType);
	}
	public interface IExpression : IElement {
		bool IsStatement { get; }
	}
	public interface IStatement : IElement {
		IEnumerable<IElement> GetBlockChildren();
	}
	/// <summary>
	/// Method, Property, Event, BaseVariable and Param all implement Type by returning their
	/// MemberTypeReference, so a member without a written type gives whatever that reference holds.
	/// </summary>
	public interface IHasType {
		ITypeReferenceExpression Type { get; }
	}
	public interface IWithSource {
		IExpression Source { get; }
	}
	/// <summary>
	/// MemberWithParameters fills this from its stored parameters, keeping only those that are
	/// IParameterElement and skipping any other node. It returns a new collection on every read, so
	/// appending to the result leaves the member unchanged.
	/// </summary>
	public interface IWithParameters {
		IParameterElementCollection Parameters { get; }
	}
	/// <summary>
	/// AccessSpecifiedElement builds a new list from its GenericModifier's type parameters. When
	/// there is no generic modifier, the result is an empty list, not null.
	/// </summary>
	public interface IGenericElement {
		ITypeParameterCollection TypeParameters { get; }
	}
	/// <summary>
	/// For a Member, the result flattens its attribute sections into the Attribute nodes of each
	/// section, in section order. Type declarations return a new empty collection instead.
	/// </summary>
	public interface IHasAttributes {
		IAttributeElementCollection Attributes { get; }
	}
	public interface IParameterSetter {
		void AddParameter(CommonParameter parameter);
	}
	public interface IElementVisitor {
		void Visit(IElement element);
	}
	public interface ISerializableCollection {
		CollectionType CollectionType { get; }
	}
	public interface IMetaDataTypeProjection {
		bool IsProjectedType(string fullName);
		string ProjectType(string fullName);
	}
	/// <summary>
	/// Resolves an element to the declaration it stands for.
	/// </summary>
	public interface ISourceTreeResolver {
		/// <summary>
		/// Overloads are chosen by the static type of the argument, so a value typed only as
		/// IExpression binds to none of them. ElementExtensions.Resolve returns null rather than
		/// calling a null resolver.
		/// </summary>
		IElement Resolve(IAwaitExpression expression);
		IElement Resolve(IEmptyArgumentExpression expression);
		IElement Resolve(IParenthesizedExpression expression);
		IElement Resolve(IThisReferenceExpression expression);
		IElement Resolve(ITypeReferenceExpression expression);
	}
	#endregion
	#region Collections
	/// <summary>
	/// These collections offer only Count and an indexer, so readers iterate by index from 0 to
	/// Count - 1. The List-based classes in CodeModel.Members.cs satisfy them directly.
	/// </summary>
	public interface IExpressionCollection { int Count { get; } IExpression this[int index] { get; } }
	public interface IParameterElementCollection : System.Collections.IEnumerable { int Count { get; } IParameterElement this[int index] { get; } }
	public interface IAttributeElementCollection { int Count { get; } IAttributeElement this[int index] { get; } }
	public interface ITypeParameterCollection { int Count { get; } ITypeParameter this[int index] { get; } }
	public interface ITypeParameterConstraintCollection { int Count { get; } ITypeParameterConstraint this[int index] { get; } }
	public interface ITypeReferenceExpressionCollection { int Count { get; } ITypeReferenceExpression this[int index] { get; } }
	/// <summary>
	/// These two give only enumeration with no Count, so a caller that needs a count or repeated
	/// passes should copy the items first.
	/// </summary>
	public interface INamespaceElementCollection : IEnumerable<INamespaceElement> { }
	public interface ITypeElementCollection : IEnumerable<ITypeElement> { }
	#endregion
	#region Declarations
	public interface INamespaceElement : IElement {
		/// <summary>
		/// The fat Namespace joins the enclosing namespace's FullName and its own Name with a dot,
		/// recursing outward. For example, namespace B nested in namespace A gives "A.B", and a
		/// top-level namespace gives just its Name.
		/// </summary>
		string FullName { get; }
		/// <summary>
		/// Namespace answers both properties by scanning its direct Nodes on every access:
		/// Namespace nodes for Namespaces, TypeDeclaration nodes for Types. Deeper nesting is
		/// reached only by recursing through the results.
		/// </summary>
		INamespaceElementCollection Namespaces { get; }
		ITypeElementCollection Types { get; }
	}
	public interface IMemberElement : IElement {
		MemberVisibility Visibility { get; }
		bool IsDefaultVisibility { get; }
		bool IsAbstract { get; }
		bool IsNew { get; }
		bool IsOverride { get; }
		bool IsSealed { get; }
		bool IsStatic { get; }
		bool IsVirtual { get; }
		bool IsExtern { get; }
		bool IsReadOnly { get; }
		/// <summary>
		/// AccessSpecifiedElement walks parent links up to the nearest TypeDeclaration and returns
		/// null when it reaches the root without finding one.
		/// </summary>
		ITypeElement ParentType { get; }
	}
	/// <summary>
	/// TypeDeclaration implements the attribute part of this with a fresh empty collection, so for
	/// fat type declarations Attributes always has Count zero.
	/// </summary>
	public interface ITypeElement : IMemberElement, IHasAttributes, IGenericElement {
		ITypeReferenceExpression PrimaryAncestor { get; }
		ITypeReferenceExpressionCollection SecondaryAncestors { get; }
		/// <summary>
		/// TypeDeclaration looks this up with GetParent(Namespace) and casts with "as", so a type
		/// outside any namespace yields null.
		/// </summary>
		INamespaceElement ParentNamespace { get; }
	}
	public interface IClassElement : ITypeElement { }
	public interface IStructElement : ITypeElement { }
	public interface IInterfaceElement : ITypeElement { }
	public interface IEnumerationElement : ITypeElement { }
	public interface IModuleElement : ITypeElement { }
	public interface IRefClassElement : IClassElement { }
	public interface IValueClassElement : IClassElement { }
	public interface IUnionElement : ITypeElement { }
	public interface IRefStructElement : IStructElement { }
	public interface IValueStructElement : IStructElement { }
	public interface IMethodElement : IMemberElement, IHasType, IWithParameters, IGenericElement, IHasAttributes {
		/// <summary>
		/// In Method this is simply MethodType == MethodTypeEnum.Constructor, so changing
		/// MethodType changes the answer.
		/// </summary>
		bool IsConstructor { get; }
		bool IsDestructor { get; }
		bool IsAsynchronous { get; }
		MethodTypeEnum MethodType { get; }
		/// <summary>
		/// Method reports true whenever it has no SourceFile ancestor. A method built in memory and
		/// not yet attached to a source file therefore also reads as being in a referenced
		/// assembly.
		/// </summary>
		bool InReferencedAssembly { get; }
	}
	public interface IPropertyElement : IMemberElement, IHasType, IWithParameters {
		/// <summary>
		/// The fat Property returns null for both accessors, so callers must null-check before
		/// using them.
		/// </summary>
		IMethodElement GetMethod { get; }
		IMethodElement SetMethod { get; }
		/// <summary>
		/// Property derives this from its parameter count: one or more parameters (an indexer's
		/// index arguments) gives true, and zero gives false.
		/// </summary>
		bool IsIndexed { get; }
	}
	public interface IEventElement : IMemberElement, IHasType { }
	public interface IFieldElement : IMemberElement, IHasType {
		IExpression Expression { get; }
		bool IsConst { get; }
	}
	public interface IEnumElement : IMemberElement { }
	public interface IParameterElement : IElement, IHasType {
		ArgumentDirection Direction { get; }
		bool IsOptional { get; }
		/// <summary>
		/// Param returns its DefaultValueExpression here, so this is null whenever no default
		/// expression was stored.
		/// </summary>
		IExpression DefaultValue { get; }
	}
	public interface ILambdaImplicitlyTypedParam : IElement { }
	public interface ITypeParameter : IElement {
		TypeParameterDirection Direction { get; }
		ITypeParameterConstraintCollection Constraints { get; }
	}
	public interface ITypeParameterConstraint : IElement { }
	public interface IClassTypeParameterConstraint : ITypeParameterConstraint { }
	public interface INewTypeParameterConstraint : ITypeParameterConstraint { }
	public interface IStructTypeParameterConstraint : ITypeParameterConstraint { }
	public interface INamedTypeParameterConstraint : ITypeParameterConstraint {
		ITypeReferenceExpression TypeReference { get; }
	}
	public interface IAttributeElement : IElement {
		IElement Qualifier { get; }
		IExpressionCollection Arguments { get; }
	}
	#endregion
	#region Expressions
	public interface IReferenceExpression : IExpression, IWithSource {
		IExpression NameQualifier { get; }
		ITypeReferenceExpressionCollection TypeArguments { get; }
	}
	public interface IElementReferenceExpression : IReferenceExpression {
		bool IsModified { get; }
		bool IsMulOperator { get; }
	}
	public interface IQualifiedElementReferenceExpression : IElementReferenceExpression { }
	public interface IQualifiedNestedReference : IQualifiedElementReferenceExpression { }
	public interface IQualifiedAliasExpression : IElementReferenceExpression {
		bool IsGlobal { get; }
	}
	public interface ITypedElementReferenceExpression : IElementReferenceExpression {
		char TypeCharacter { get; }
	}
	public interface IXmlAttributeReferenceExpression : IElementReferenceExpression { }
	public interface IXmlElementReferenceExpression : IElementReferenceExpression { }
	public interface IMethodReferenceExpression : IReferenceExpression { }
	public interface ITypeReferenceExpression : IExpression {
		/// <summary>
		/// TypeReferenceExpression.GetElementType follows BaseType while the current reference is
		/// an array, nullable, or has a TypeReferenceType other than None, stopping when BaseType
		/// is null. For a chain array -&gt; nullable -&gt; plain type, it returns the plain type.
		/// </summary>
		ITypeReferenceExpression BaseType { get; }
		bool IsArrayType { get; }
		int Rank { get; }
		bool IsPointerType { get; }
		bool IsReferenceType { get; }
		bool IsNullable { get; }
		/// <summary>
		/// TypeReferenceExpression treats a null TypeArguments list the same as an empty one:
		/// either gives false.
		/// </summary>
		bool IsGeneric { get; }
		ITypeReferenceExpressionCollection TypeArguments { get; }
		bool Is(string fullTypeName);
		bool Is(ITypeElement type);
		bool Is(Type type);
		bool Is(ISourceTreeResolver resolver, string fullTypeName);
	}
	public interface IFunctionPointerTypeReference : ITypeReferenceExpression { }
	/// <summary>
	/// Method call and indexer expressions expose their target through IWithSource, so code
	/// handling IWithSource reaches them together with reference expressions.
	/// </summary>
	public interface IMethodCallExpression : IExpression, IWithSource {
		IExpressionCollection Arguments { get; }
	}
	public interface IGetXmlNamespaceOperator : IMethodCallExpression { }
	public interface IShortInitializeExpression : IExpression {
		IExpressionCollection Arguments { get; }
	}
	public interface IIndexerExpression : IExpression, IWithSource {
		IExpressionCollection Arguments { get; }
	}
	public interface IObjectCreationExpression : IExpression {
		ITypeReferenceExpression ObjectType { get; }
		IExpressionCollection Arguments { get; }
		IExpression ObjectInitializer { get; }
	}
	public interface IObjectInitializerExpression : IExpression {
		IExpressionCollection Initializers { get; }
	}
	public interface IArrayInitializerExpression : IExpression {
		IExpressionCollection Initializers { get; }
	}
	public interface IArrayCreateExpression : IExpression {
		ITypeReferenceExpression BaseType { get; }
		IExpressionCollection Dimensions { get; }
		IExpression Initializer { get; }
	}
	public interface IMemberInitializerExpression : IExpression {
		IExpression Value { get; }
	}
	public interface IAnonymousMethodExpression : IExpression, IWithParameters {
		bool IsAsynchronous { get; }
		bool ParameterListOmitted { get; }
	}
	/// <summary>
	/// Both derive from IAnonymousMethodExpression, so a test for that interface also matches
	/// constructors and lambdas, with their parameters coming through IWithParameters.
	/// </summary>
	public interface IAnonymousConstructorExpression : IAnonymousMethodExpression { }
	public interface ILambdaExpression : IAnonymousMethodExpression { }
	public interface IPrimitiveExpression : IExpression {
		object Value { get; }
		PrimitiveType PrimitiveType { get; }
		bool IsVerbatimString { get; }
	}
	public interface IAssignmentExpression : IExpression {
		IExpression LeftSide { get; }
		AssignmentOperatorType AssignmentOperatorType { get; }
		IExpression RightSide { get; }
	}
	public interface IBinaryOperatorExpression : IExpression {
		IExpression LeftSide { get; }
		BinaryOperatorType BinaryOperator { get; }
		IExpression RightSide { get; }
	}
	public interface ILogicalOperationExpression : IExpression {
		IExpression LeftSide { get; }
		LogicalOperator LogicalOperator { get; }
		IExpression RightSide { get; }
	}
	public interface IRelationalOperationExpression : IExpression {
		IExpression LeftSide { get; }
		RelationalOperator RelationalOperator { get; }
		IExpression RightSide { get; }
	}
	/// <summary>
	/// These two-sided interfaces share no common base beyond IExpression, so generic left/right
	/// handling must test for each of them separately. The same holds for the binary, logical and
	/// relational operator interfaces above.
	/// </summary>
	public interface IAttributeVariableInitializer : IExpression { IExpression LeftSide { get; } IExpression RightSide { get; } }
	public interface IEqualsExpression : IExpression { IExpression LeftSide { get; } IExpression RightSide { get; } }
	public interface IIsExpression : IExpression { IExpression LeftSide { get; } IExpression RightSide { get; } }
	public interface IIsNotExpression : IExpression { IExpression LeftSide { get; } IExpression RightSide { get; } }
	public interface INullCoalescingExpression : IExpression { IExpression LeftSide { get; } IExpression RightSide { get; } }
	public interface ITypeCheckExpression : IExpression { IExpression LeftSide { get; } IExpression RightSide { get; } }
	public interface IConditionalTypeCast : IExpression {
		IExpression LeftSide { get; }
		IExpression RightSide { get; }
		bool IsIfOperator { get; }
	}
	public interface IConditionalExpression : IExpression {
		IExpression Condition { get; }
		IExpression TrueExpression { get; }
		IExpression FalseExpression { get; }
	}
	public interface IIfOperatorExpression : IExpression {
		IExpression Condition { get; }
		IExpression FalseExpression { get; }
	}
	public interface IAddressOfExpression : IExpression { IExpression Expression { get; } }
	public interface ICheckedExpression : IExpression { IExpression Expression { get; } }
	public interface IUncheckedExpression : IExpression { IExpression Expression { get; } }
	public interface IParenthesizedExpression : IExpression { IExpression Expression { get; } }
	public interface IDeleteExpression : IExpression { IExpression Expression { get; } }
	public interface IArgumentDirectionExpression : IExpression {
		ArgumentDirection Direction { get; }
		IExpression Expression { get; }
	}
	public interface IUnaryOperatorExpression : IExpression {
		UnaryOperatorType UnaryOperator { get; }
		IExpression Expression { get; }
		bool IsPostOperator { get; }
	}
	/// <summary>
	/// These are unrelated to IUnaryOperatorExpression, so code that only checks
	/// IUnaryOperatorExpression does not see increments, decrements or logical inversions.
	/// </summary>
	public interface IUnaryIncrementExpression : IExpression { IExpression Expression { get; } bool IsPostOperator { get; } }
	public interface IUnaryDecrementExpression : IExpression { IExpression Expression { get; } bool IsPostOperator { get; } }
	public interface ILogicalInversionExpression : IExpression { IExpression Expression { get; } bool IsPostOperator { get; } }
	public interface ITypeCastExpression : IExpression { ITypeReferenceExpression TypeReference { get; } IExpression Target { get; } }
	public interface ICastTargetExpression : IExpression { ITypeReferenceExpression TypeReference { get; } IExpression Target { get; } }
	public interface ICTypeExpression : IExpression { ITypeReferenceExpression TypeReference { get; } IExpression Target { get; } }
	public interface IDirectCastExpression : IExpression { ITypeReferenceExpression TypeReference { get; } IExpression Target { get; } }
	public interface ITypeOfIsExpression : IExpression { IExpression Expression { get; } ITypeReferenceExpression TypeReference { get; } }
	public interface IDefaultValueExpression : IExpression { ITypeReferenceExpression TypeReference { get; } }
	public interface ISizeOfExpression : IExpression { ITypeReferenceExpression TypeReference { get; } }
	public interface ITypeOfExpression : IExpression { ITypeReferenceExpression TypeReference { get; } }
	public interface IReDimExpression : IExpression {
		IExpression Expression { get; }
		IElementCollection Modifiers { get; }
	}
	public interface IComplexExpression : IExpression { IExpressionCollection Expressions { get; } }
	public interface IAwaitExpression : IExpression { IExpression SourceExpression { get; } }
	public interface IThisReferenceExpression : IExpression { }
	/// <summary>
	/// Because this derives from IThisReferenceExpression, the resolver's IThisReferenceExpression
	/// overload also accepts it.
	/// </summary>
	public interface IMyClassExpression : IThisReferenceExpression { }
	public interface IBaseReferenceExpression : IExpression { }
	public interface IMemberAccessExpression : IExpression { }
	public interface IEmptyArgumentExpression : IExpression { }
	public interface IXmlExpression : IExpression { }
	#endregion
	#region Query expressions
	public interface IAggregateExpression : IExpression {
		IExpressionCollection InExpressions { get; }
		IExpressionCollection QueryOperators { get; }
		IElementCollection IntoElements { get; }
	}
	public interface IFromExpression : IExpression { IExpressionCollection InExpressions { get; } }
	public interface IInExpression : IExpression {
		IElement QueryIdent { get; }
		IExpression Expression { get; }
	}
	public interface IJoinExpression : IExpression {
		IInExpression InExpression { get; }
		IExpressionCollection JoinExpressions { get; }
		IExpressionCollection EqualsExpressions { get; }
	}
	/// <summary>
	/// Deriving from IJoinExpression means join handling also matches into-joins. IntoElements is
	/// the only extra member.
	/// </summary>
	public interface IJoinIntoExpression : IJoinExpression { IElementCollection IntoElements { get; } }
	public interface IQueryExpression : IExpression { IExpression Translation { get; } }
	public interface ILetExpression : IExpression { IElementCollection Declarations { get; } }
	public interface IWhereExpression : IExpression { IExpression WhereClause { get; } }
	public interface IOrderingExpression : IExpression {
		OrderingDirection Order { get; }
		IExpression Ordering { get; }
	}
	public interface IOrderByExpression : IExpression { IExpressionCollection Orderings { get; } }
	public interface ISelectExpression : IExpression { IElementCollection ReturnedElements { get; } }
	public interface IIntoExpression : IExpression { IElement IntoTarget { get; } }
	public interface IGroupByExpression : IExpression {
		IElementCollection GroupList { get; }
		IElementCollection ByList { get; }
		IElementCollection IntoElements { get; }
	}
	#endregion
	#region Statements
	/// <summary>
	/// IImplicitVariable and IQueryIdent derive from this, so a test for
	/// IVariableDeclarationStatement also matches them. The declared type is read through
	/// IHasType.Type.
	/// </summary>
	public interface IVariableDeclarationStatement : IStatement, IHasType {
		IExpression Expression { get; }
		IExpression NameQualifier { get; }
		IElementCollection Modifiers { get; }
		bool IsConst { get; }
		bool IsImplicit { get; }
		bool IsReturnedValue { get; }
		bool IsTypeDef { get; }
		bool IsObjectCreationInit { get; }
	}
	public interface IImplicitVariable : IVariableDeclarationStatement { }
	public interface IQueryIdent : IVariableDeclarationStatement { }
	public interface IArrayNameModifier : IElement { IExpressionCollection SizeInitializers { get; } }
	/// <summary>
	/// Source is declared here directly, not through IWithSource. Code that looks for IWithSource
	/// therefore sees method call expressions but not method call statements.
	/// </summary>
	public interface IMethodCallStatement : IStatement {
		IExpression Source { get; }
		IExpressionCollection Arguments { get; }
	}
	public interface IAddHandlerStatement : IStatement { IExpression Expression { get; } IExpression AddressExpression { get; } }
	public interface IRemoveHandlerStatement : IStatement { IExpression Expression { get; } IExpression AddressExpression { get; } }
	public interface IUsingStatement : IStatement { IElementCollection Initializers { get; } }
	public interface IFixedStatement : IStatement { IElementCollection Initializers { get; } }
	public interface IWithStatement : IStatement { IExpression Expression { get; } }
	public interface ILockStatement : IStatement { IExpression Expression { get; } }
	public interface IContinueStatement : IStatement { }
	public interface IBreakStatement : IStatement { }
	public interface IForEachStatement : IStatement {
		IElement LoopVariable { get; }
		IExpression Expression { get; }
		IExpression NextExpression { get; }
	}
	public interface IForStatement : IStatement {
		IElementCollection Initializers { get; }
		IExpression Condition { get; }
		IExpression ToExpression { get; }
		IExpression StepExpression { get; }
		IElementCollection NextExpressions { get; }
		IElementCollection Incrementors { get; }
	}
	public interface IDoStatement : IStatement { IExpression Condition { get; } }
	public interface IWhileStatement : IStatement { IExpression Condition { get; } }
	public interface ITryStatement : IStatement { }
	public interface ICatchStatement : IStatement {
		IElement ExceptionVariable { get; }
		IElement Condition { get; }
	}
	public interface IFinallyStatement : IStatement { }
	public interface ICaseClausesList : IStatement { IElementCollection Clauses { get; } }
	public interface ICaseClauseStatement : IStatement { IExpression StartExpression { get; } IExpression EndExpression { get; } }
	public interface ICaseStatement : IStatement {
		IExpression Expression { get; }
		IElement CaseClauses { get; }
		bool IsDefault { get; }
	}
	public interface ISwitchStatement : IStatement {
		IExpression Expression { get; }
		IElementCollection CaseStatements { get; }
	}
	/// <summary>
	/// Only IIfStatement and IElseIfStatement carry a Condition. IElseStatement has none, so the
	/// shared base cannot be used to read a condition.
	/// </summary>
	public interface IConditionalStatement : IStatement { }
	public interface IIfStatement : IConditionalStatement { IExpression Condition { get; } }
	public interface IElseIfStatement : IConditionalStatement { IExpression Condition { get; } }
	public interface IElseStatement : IConditionalStatement { }
	public interface IReturnStatement : IStatement { IExpression Expression { get; } }
	public interface IYieldReturnStatement : IStatement { IExpression Expression { get; } }
	public interface IYieldBreakStatement : IStatement { }
	public interface IThrowStatement : IStatement { IExpression Expression { get; } }
	/// <summary>
	/// Unlike IAssignmentExpression, the operator here is named AssignmentOperator and the right
	/// side is named Expression, so code that handles both assignment forms must read each shape
	/// separately.
	/// </summary>
	public interface IAssignmentStatement : IStatement {
		IExpression LeftSide { get; }
		AssignmentOperatorType AssignmentOperator { get; }
		IExpression Expression { get; }
	}
	public interface ICheckedStatement : IStatement { }
	public interface IUncheckedStatement : IStatement { }
	#endregion
}
