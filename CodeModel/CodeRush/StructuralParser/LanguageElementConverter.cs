/*
 * Turns a tree of lightweight parsed elements, reached through interfaces such as IElement,
 * IExpression and IStatement, into the full LanguageElement node tree. Conversion starts at
 * ConvertElement or ConvertElements, which try the namespace, type, statement, member and
 * expression converters in turn and keep the first result that is not null. Each converter builds
 * its node, converts nested parts by calling back into those same dispatchers, then copies ranges
 * and the fake flag through ConvertLocation and ConvertFakeFlag. Every member is static and no
 * state is kept between calls, so each call returns newly built nodes and most helpers drop parts
 * that convert to null. BuildTypeReference is also open to the rest of the assembly for turning
 * lite type references into TypeReferenceExpression nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DevExpress.CodeRush.Common;
using DevExpress.CodeRush.StructuralParser.VB;
using DevExpress.CodeRush.VSCore;

namespace DevExpress.CodeRush.StructuralParser
{
    // Converts lite elements to language (fat) elements
    public sealed class LanguageElementConverter
    {
        #region String constants
        /// <summary>
        /// Passed as the type name to the Method, Property and Param constructors before the real
        /// type is known. The real type is attached afterwards as a TypeReferenceExpression by
        /// SetTypeReference, so this text matters only for elements whose lite form has no type.
        /// </summary>
        private const string STR_Void = "void";
        /// <summary>
        /// Compared by exact, case-sensitive string equality in ExcludeValueParameter, so a
        /// parameter spelled Value or VALUE is not treated as the accessor value parameter and
        /// stays in the list.
        /// </summary>
        private const string STR_Value = "value";
        #endregion
        #region Management
        /// <summary>
        /// Not instantiable; all members are static.
        /// </summary>
        private LanguageElementConverter()
        {
        }
        #endregion
        #region AttributeElements/Parameters
        /// <summary>
        /// The primary ancestor is set before secondary ones; a type with no secondary list keeps
        /// just its primary ancestor, and nothing is changed when either argument is null.
        /// </summary>
        private static void SetBaseTypes(TypeDeclaration type, ITypeElement element)
        {
            // Returning early on null lets callers pass an element obtained by an 'as' cast
            // without checking it first; neither the primary nor the secondary ancestors are
            // touched in that case.
            if (type == null || element == null)
                return;
            // A missing primary ancestor leaves PrimaryAncestorType as constructed, but the
            // secondary ancestors below are still read, so a type with only secondary ancestors
            // keeps them.
            if (element.PrimaryAncestor != null)
                type.PrimaryAncestorType = BuildTypeReference(element.PrimaryAncestor);
            if (element.SecondaryAncestors == null)
                return;
            // Count is read once before the loop. Each secondary ancestor is built on its own by
            // BuildTypeReference, which returns null for a null entry, and that result is passed
            // to AddSecondaryAncestorType like any other, keeping the order of the lite list.
            int count = element.SecondaryAncestors.Count;
            for (int i = 0; i < count; i++)
                type.AddSecondaryAncestorType(BuildTypeReference(element.SecondaryAncestors[i]));
        }
        /// <summary>
        /// A fresh AccessSpecifiers object is installed first so that flags left from an earlier
        /// assignment do not survive; each flag below then overwrites it from the lite member.
        /// </summary>
        private static void SetAccessModifiers(AccessSpecifiedElement access, IMemberElement member)
        {
            if (access == null || member == null)
                return;
            // Setting a new specifiers object before any flag means the order below matters only
            // among the flag setters themselves; moving this call after them would discard all the
            // flags just copied.
            access.SetAccessSpecifiers(new AccessSpecifiers());
            access.SetVisibility(member.Visibility);
            // The default-visibility flag is copied separately from the visibility value, so a
            // member whose visibility was not written out can still be told apart from one with
            // the same visibility given explicitly.
            access.IsDefaultVisibility = member.IsDefaultVisibility;
            access.IsAbstract = member.IsAbstract;
            access.IsNew = member.IsNew;
            access.IsOverride = member.IsOverride;
            access.IsSealed = member.IsSealed;
            access.IsStatic = member.IsStatic;
            access.IsVirtual = member.IsVirtual;
            access.IsExtern = member.IsExtern;
            access.IsReadOnly = member.IsReadOnly;
        }
        /// <summary>
        /// Accessors receive the same flags as members except the extern, read-only and
        /// default-visibility ones.
        /// </summary>
        private static void SetAccessModifiers(Accessor access, IMemberElement member)
        {
            if (access == null || member == null)
                return;
            // Visibility is assigned through the property here, without installing a fresh
            // specifiers object as the other overload does; the Get and Set nodes passed in are
            // newly created by BuildProperty, so there are no earlier flags to clear.
            access.Visibility = member.Visibility;
            access.IsAbstract = member.IsAbstract;
            access.IsNew = member.IsNew;
            access.IsOverride = member.IsOverride;
            access.IsSealed = member.IsSealed;
            access.IsStatic = member.IsStatic;
            access.IsVirtual = member.IsVirtual;
        }
        /// <summary>
        /// The built type reference is stored and added as a detail node.
        /// </summary>
        private static void SetTypeReference(Member member, ITypeReferenceExpression type)
        {
            if (type == null || member == null)
                return;
            // BuildTypeReference builds a new node from the lite reference, including its base
            // type, nullable and pointer flags and generic arguments, so the member receives its
            // own copy rather than the object it was given.
            TypeReferenceExpression typeReference = BuildTypeReference(type);
            if (typeReference == null)
                return;
            // The same reference object is stored as the member's type and attached as a detail
            // node, so code walking the node tree reaches the type as a detail child of the member
            // while the MemberTypeReference property points at that very node.
            member.MemberTypeReference = typeReference;
            member.AddDetailNode(typeReference);
        }
        private static void SetAttributes(Member member, LanguageElementCollection attributes)
        {
            if (member == null || attributes == null)
                return;
            // The collection comes from GetAttributes in BuildMethod, where each lite attribute
            // has become a separate attribute section, so a method with two attributes passes a
            // two-section list here.
            member.SetAttributes(attributes);
        }
        /// <summary>
        /// Parameters are stored and also added as detail nodes.
        /// </summary>
        private static void SetParameters(MemberWithParameters member, LanguageElementCollection parameters)
        {
            if (member == null || parameters == null)
                return;
            // Two separate steps are needed: SetParameters fills the member's parameter list, and
            // AddDetailNodes makes the same parameter nodes children in the tree; only the first
            // would leave the parameters unreachable by a tree walk.
            member.SetParameters(parameters);
            member.AddDetailNodes(parameters);
        }
        /// <summary>
        /// Converts each code child through the general dispatcher, skipping null children and
        /// children that convert to null. The element must not be null.
        /// </summary>
        private static LanguageElementCollection BuildChildren(IElement element)
        {
            // CodeChildren is read without a null check on element; the only caller is
            // ConvertMemberChildren from BuildMethod, which has already returned on a null method
            // element.
            IElementCollection elements = element.CodeChildren;
            int count = elements.Count;
            LanguageElementCollection converted = new LanguageElementCollection();
            for (int i = 0; i < count; i++)
            {
                IElement childElement = elements[i];
                if (childElement == null)
                    continue;
                // Each child goes back through the general dispatcher, so a member's code children
                // may become statements, expressions, nested types or members alike; the recursion
                // ends at elements with no code children.
                LanguageElement converted_element = ConvertElement(childElement);
                if (converted_element != null)
                    converted.Add(converted_element);
            }
            return converted;
        }
        /// <summary>
        /// Each attribute element becomes its own attribute section holding one attribute.
        /// </summary>
        private static LanguageElementCollection GetAttributes(IAttributeElementCollection attributes)
        {
            // An empty collection, never null, is returned for null input, so SetAttributes always
            // gets a list from GetAttributes and its own null guard is not what stops it.
            LanguageElementCollection result = new LanguageElementCollection();
            if (attributes == null)
                return result;
            int count = attributes.Count;
            for (int i = 0; i < count; i++)
            {
                // BuildAttribute returns null for a null entry and that null is added as well, so
                // the result holds one entry per lite attribute in the same order.
                AttributeSection attribute = BuildAttribute(attributes[i]);
                result.Add(attribute);
            }
            return result;
        }
        /// <summary>
        /// Nothing is set when there are no type parameters, so a non-generic element gets no
        /// generic modifier at all instead of an empty one.
        /// </summary>
        private static void SetTypeParameters(AccessSpecifiedElement element, TypeParameterCollection typeParameters)
        {
            if (element == null || typeParameters == null || typeParameters.Count == 0)
                return;
            // The whole type parameter collection goes into one GenericModifier; GetTypeParameters
            // keeps null entries, so the modifier sees the same count and order as the lite list.
            GenericModifier modifier = new GenericModifier(typeParameters);
            element.SetGenericModifier(modifier);
        }
        /// <summary>
        /// Class, new and struct constraints are recognized by interface before the named form, and
        /// are created with an empty source range. An unrecognized constraint gives null, which the
        /// caller drops.
        /// </summary>
        private static TypeParameterConstraint BuildTypeParameterConstraint(ITypeParameterConstraint element)
        {
            if (element == null)
                return null;
            // The three keyword constraints are checked by interface, one after another, and
            // element.Name is passed as the constraint text with no source range, so the text is
            // whatever name the lite constraint reports.
            if (element is IClassTypeParameterConstraint)
                return new ClassTypeParameterConstraint(element.Name, SourceRange.Empty);
            if (element is INewTypeParameterConstraint)
                return new NewTypeParameterConstraint(element.Name, SourceRange.Empty);
            if (element is IStructTypeParameterConstraint)
                return new StructTypeParameterConstraint(element.Name, SourceRange.Empty);
            // Only after the keyword forms fail is the named form tried; an element implementing
            // none of the four interfaces reaches the null return below.
            INamedTypeParameterConstraint namedConstraint = element as INamedTypeParameterConstraint;
            if (namedConstraint == null)
                return null;
            // A named constraint carries a type reference rather than a name and no explicit
            // range; a lite constraint whose TypeReference is null yields a constraint wrapping a
            // null reference, since BuildTypeReference returns null for null.
            return new NamedTypeParameterConstraint(BuildTypeReference(namedConstraint.TypeReference));
        }
        /// <summary>
        /// Constraints that convert to null are left out, so the result may be shorter than the
        /// input.
        /// </summary>
        private static TypeParameterConstraintCollection GetTypeParameterConstraints(ITypeParameterConstraintCollection constraints)
        {
            TypeParameterConstraintCollection list = new TypeParameterConstraintCollection();
            // Both a null and an empty lite collection give the same empty result, so the
            // Constraints property of a built TypeParameter is never null.
            if (constraints == null || constraints.Count == 0)
                return list;
            int count = constraints.Count;
            for (int i = 0; i < count; i++)
            {
                TypeParameterConstraint constraint = BuildTypeParameterConstraint(constraints[i]);
                if (constraint != null)
                    list.Add(constraint);
            }
            return list;
        }
        private static TypeParameter BuildTypeParameter(ITypeParameter element)
        {
            if (element == null)
                return null;
            // The name comes from the constructor and Direction is copied as-is; the constraints
            // come from GetTypeParameterConstraints, which returns an empty collection when there
            // are none. For T with a class and a new constraint, two constraints are set on T.
            return new TypeParameter(element.Name)
                {
                    Direction = element.Direction,
                    Constraints = GetTypeParameterConstraints(element.Constraints)
                };
        }
        /// <summary>
        /// Every entry is added, including null results, so positions match the lite collection.
        /// </summary>
        private static TypeParameterCollection GetTypeParameters(ITypeParameterCollection typeParameters)
        {
            TypeParameterCollection list = new TypeParameterCollection();
            if (typeParameters == null)
                return list;
            int count = typeParameters.Count;
            // A null entry in the lite list becomes a null TypeParameter in the same position;
            // SetTypeParameters then passes the whole list, nulls included, into the generic
            // modifier.
            for (int i = 0; i < count; i++)
                list.Add(BuildTypeParameter(typeParameters[i]));
            return list;
        }
        /// <summary>
        /// Unlike BuildParameters, null parameters are not filtered out here, so the result keeps
        /// one entry per lite parameter.
        /// </summary>
        private static LanguageElementCollection GetParameters(IParameterElementCollection parameters)
        {
            LanguageElementCollection result = new LanguageElementCollection();
            if (parameters == null)
                return result;
            int count = parameters.Count;
            // BuildParameter returns null for a null lite parameter and the null is still added;
            // lambdas, anonymous methods and methods all take their parameters through this path.
            for (int i = 0; i < count; i++)
                result.Add(BuildParameter(parameters[i]));
            return result;
        }
        /// <summary>
        /// A built-in type name is mapped to its simple form only when a language service is
        /// available; otherwise, and for names that are not built in, the name is returned as
        /// given. Null and empty both give an empty string.
        /// </summary>
        private static string GetSimpleTypeName(string typeName)
        {
            if (typeName == null || typeName == string.Empty)
                return string.Empty;
            if (ParserServices.HasLanguageService)
            {
                ILanguageService service = ParserServices.LanguageService;
                if (service.IsBuiltInType(typeName))
                    return service.GetSimpleTypeName(typeName);
            }
            return typeName;
        }
        /// <summary>
        /// Keeps only Param entries whose name is not exactly "value"; entries of other node types
        /// are dropped as well. The input must not be null.
        /// </summary>
        private static LanguageElementCollection ExcludeValueParameter(LanguageElementCollection parameters)
        {
            // A new list is built, so the collection passed in is left as it was.
            LanguageElementCollection list = new LanguageElementCollection();
            int count = parameters.Count;
            for (int i = 0; i < count; i++)
            {
                Param parameter = parameters[i] as Param;
                // For an indexer setter whose parameters are index and value, only index is kept;
                // a non-Param entry in the input is dropped even if its name is something else.
                if (parameter != null && parameter.Name != STR_Value)
                    list.Add(parameter);
            }
            return list;
        }
        #endregion
        #region Root
        /// <summary>
        /// Only the name is carried over; children, location and fake flag are not converted for
        /// namespaces.
        /// </summary>
        private static LanguageElement ConvertNamespace(IElement element)
        {
            // Testing ElementType first makes this step return null for every non-namespace
            // element, which lets ConvertElement call it on anything and move on to the next kind.
            if (element == null || (element.ElementType != LanguageElementType.Namespace))
                return null;
            // A namespace node built here has no members, so converting a namespace element yields
            // only an empty, named namespace node.
            Namespace newNamespace = new Namespace(element.Name);
            return newNamespace;
        }
        /// <summary>
        /// Returns null for a null collection but an empty list for an empty one; elements that
        /// convert to null are dropped.
        /// </summary>
        public static LanguageElementCollection ConvertElements(IElementCollection collection)
        {
            // A null input returns null so the caller can tell a missing collection from an empty
            // one; an empty input gives an empty list.
            if (collection == null)
                return null;
            LanguageElementCollection list = new LanguageElementCollection();
            // The loop uses foreach, so a null entry is passed to ConvertElement, which returns
            // null for it, and the entry is dropped; for [class A, null, class B] the result holds
            // A and B.
            foreach (IElement childElement in collection)
            {
                LanguageElement childLanguageElement = ConvertElement(childElement);
                if (childLanguageElement != null)
                    list.Add(childLanguageElement);
            }
            return list;
        }
        /// <summary>
        /// Kinds are tried from broadest structure to smallest: namespace, type, statement, member,
        /// statement again, expression. The first non-null result is returned, and null means the
        /// element is of no handled kind.
        /// </summary>
        public static LanguageElement ConvertElement(IElement element)
        {
            if (element == null)
                return null;
            LanguageElement converted = null;
            // Each step below returns null unless it recognizes the element, so the order of these
            // calls decides which converter wins when an element could match more than one kind.
            converted = ConvertNamespace(element);
            if (converted != null)
                return converted;
            // Types are tried before statements and members, so a class, module, interface,
            // enumeration or struct element never reaches the member or expression dispatchers.
            converted = ConvertType(element);
            if (converted != null)
                return converted;
            // Statements are tried before members so that a lite element that is both a statement
            // and a member-shaped element, such as a local variable declaration, becomes a
            // statement node rather than a field; moving this check below ConvertMember would turn
            // locals into fields.
            if (element is IStatement)
            {
                converted = ConvertStatement(element);
                if (converted != null)
                    return converted;
            }
            // ConvertMember dispatches by ElementType, so an element that is not an IStatement but
            // carries a member kind such as Method, Property or Variable is handled here.
            converted = ConvertMember(element);
            if (converted != null)
                return converted;
            // Reached by elements that are not IStatement, for example query identifiers and array
            // name modifiers, which the statement dispatcher also handles.
            converted = ConvertStatement(element);
            if (converted != null)
                return converted;
            // Expressions come last; ConvertExpression returns null for anything that is not an
            // IExpression, so an element of no handled kind falls through to the null below.
            converted = ConvertExpression(element);
            if (converted != null)
                return converted;
            return null;
        }
        private static LanguageElementCollection ConvertParameters(IParameterElementCollection parameters)
        {
            // A thin wrapper over GetParameters, used by the lambda and anonymous-method builders,
            // so null lite parameters stay as null entries and keep their positions.
            return GetParameters(parameters);
        }
        /// <summary>
        /// A null argument collection leaves the call without arguments.
        /// </summary>
        private static void ConvertArguments(IMethodCallExpression methodCallExp, MethodCallExpression methodCall)
        {
            if (methodCallExp == null || methodCall == null)
                return;
            // ConvertExpressions returns null only when the lite argument collection is null; an
            // empty collection gives an empty list, which is added and contributes nothing.
            ExpressionCollection args = ConvertExpressions(methodCallExp.Arguments);
            if (args == null)
                return;
            // Entries that failed to convert are already missing from args, so a call written with
            // three arguments of which one is unconvertible gets two.
            methodCall.AddArguments(args);
        }
        /// <summary>
        /// The argument collection is passed on even when it is null.
        /// </summary>
        private static void ConvertArguments(IShortInitializeExpression shortInit, ShortInitializeExpression leShortInit)
        {
            if (shortInit == null || leShortInit == null)
                return;
            ExpressionCollection args = ConvertExpressions(shortInit.Arguments);
            leShortInit.AddArguments(args);
        }
        /// <summary>
        /// Only elements exposing a source are converted; others give null.
        /// </summary>
        private static Expression ConvertSource(IElement element)
        {
            if (element == null)
                return null;
            // The IWithSource cast decides whether there is a source at all; for a method call
            // this is the expression before the call, and an element without the interface gets a
            // null source.
            IWithSource element_with_source = element as IWithSource;
            if (element_with_source != null)
                return ConvertExpression(element_with_source.Source);
            return null;
        }
        /// <summary>
        /// Dispatches on ElementType, not on the runtime interface, so each case must cast to an
        /// interface the element implements; a failed cast gives null and the element is left out.
        /// Unlisted kinds also yield null.
        /// </summary>
        private static Expression ConvertExpression(IElement element)
        {
            // The cast to IExpression gates the whole switch, so a non-expression element returns
            // null even if its ElementType would match one of the cases.
            IExpression expression = element as IExpression;
            if (expression == null)
                return null;
            Expression leExpression = null;
            switch (expression.ElementType)
            {
                case LanguageElementType.AggregateExpression:
                    // Query-related kinds come first in the switch; each one casts to its own lite
                    // interface and builds the matching query node with its clauses converted
                    // recursively.
                    leExpression = Convert(expression as IAggregateExpression); break;
                case LanguageElementType.AwaitExpression:
                    leExpression = Convert(expression as IAwaitExpression); break;
                case LanguageElementType.FromExpression:
                    leExpression = Convert(expression as IFromExpression); break;
				case LanguageElementType.InExpression:
                    leExpression = Convert(expression as IInExpression); break;
                case LanguageElementType.JoinExpression:
                    leExpression = Convert(expression as IJoinExpression); break;
                case LanguageElementType.JoinIntoExpression:
                    leExpression = Convert(expression as IJoinIntoExpression); break;
                case LanguageElementType.QueryExpression:
                    leExpression = Convert(expression as IQueryExpression); break;
                case LanguageElementType.LetExpression:
                    leExpression = Convert(expression as ILetExpression); break;
                case LanguageElementType.WhereExpression:
                    leExpression = Convert(expression as IWhereExpression); break;
                case LanguageElementType.OrderingExpression:
                    leExpression = Convert(expression as IOrderingExpression); break;
                case LanguageElementType.OrderByExpression:
                    leExpression = Convert(expression as IOrderByExpression); break;
                case LanguageElementType.SelectExpression:
                    leExpression = Convert(expression as ISelectExpression); break;
                case LanguageElementType.IntoExpression:
                    leExpression = Convert(expression as IIntoExpression); break;
                case LanguageElementType.GroupByExpression:
                    leExpression = Convert(expression as IGroupByExpression); break;
                case LanguageElementType.LambdaExpression:
                    // A lambda expression goes to the ILambdaExpression converter, which always
                    // builds a LambdaExpression node and never checks for a declared return type.
                    leExpression = Convert(expression as ILambdaExpression); break;
                case LanguageElementType.LambdaFunctionExpression:
                    // LambdaFunctionExpression kinds reuse the anonymous-method converter, which
                    // first tries the typed lambda-function builder and falls back to the lambda
                    // and plain forms when the element carries no type.
                    leExpression = Convert(expression as IAnonymousMethodExpression); break;
                case LanguageElementType.ObjectInitializerExpression:
                    leExpression = Convert(expression as IObjectInitializerExpression); break;
                case LanguageElementType.MemberInitializerExpression:
                    leExpression = Convert(expression as IMemberInitializerExpression); break;
                case LanguageElementType.AddressOfExpression:
                    leExpression = Convert(expression as IAddressOfExpression); break;
                case LanguageElementType.AnonymousMethodExpression:
                    // The plain anonymous-method kind goes through the same fallback chain, so an
                    // element of this kind that carries a type becomes a LambdaFunctionExpression
                    // and one implementing ILambdaExpression becomes a LambdaExpression.
                    leExpression = Convert(expression as IAnonymousMethodExpression); break;
                case LanguageElementType.ArgumentDirectionExpression:
                    leExpression = Convert(expression as IArgumentDirectionExpression); break;
                case LanguageElementType.ArrayCreateExpression:
                    leExpression = Convert(expression as IArrayCreateExpression); break;
                case LanguageElementType.ArrayInitializerExpression:
                    leExpression = Convert(expression as IArrayInitializerExpression); break;
                case LanguageElementType.CollectionInitializerExpression:
                    // A collection initializer shares the object-initializer converter, which
                    // picks the collection node type from ElementType.
                    leExpression = Convert(expression as IObjectInitializerExpression); break;
                case LanguageElementType.AssignmentExpression:
                    leExpression = Convert(expression as IAssignmentExpression); break;
                case LanguageElementType.AttributeVariableInitializer:
                    leExpression = Convert(expression as IAttributeVariableInitializer); break;
                case LanguageElementType.BaseReferenceExpression:
                    leExpression = Convert(expression as IBaseReferenceExpression); break;
                case LanguageElementType.BinaryOperatorExpression:
                    leExpression = Convert(expression as IBinaryOperatorExpression); break;
                case LanguageElementType.EqualsExpression:
                    leExpression = Convert(expression as IEqualsExpression); break;
                case LanguageElementType.CheckedExpression:
                    leExpression = Convert(expression as ICheckedExpression); break;
                case LanguageElementType.ThisReferenceExpression:
                    leExpression = Convert(expression as IThisReferenceExpression); break;
                case LanguageElementType.MyClassExpression:
                    leExpression = Convert(expression as IMyClassExpression); break;
                case LanguageElementType.Unchecked:
                // Both element types share the unchecked-expression converter; the unchecked
                // statement form is reached only through ConvertStatement, which tests
                // IUncheckedStatement.
                case LanguageElementType.UncheckedExpression:
                    leExpression = Convert(expression as IUncheckedExpression); break;
                case LanguageElementType.ConditionalExpression:
                    leExpression = Convert(expression as IConditionalExpression); break;
                case LanguageElementType.IfOperatorExpression:
                    leExpression = Convert(expression as IIfOperatorExpression); break;
                case LanguageElementType.ConditionalTypeCast:
                    leExpression = Convert(expression as IConditionalTypeCast); break;
                case LanguageElementType.DefaultValueExpression:
                    leExpression = Convert(expression as IDefaultValueExpression); break;
                case LanguageElementType.IsExpression:
                    leExpression = Convert(expression as IIsExpression); break;
                case LanguageElementType.IsNotExpression:
                    leExpression = Convert(expression as IIsNotExpression); break;
                case LanguageElementType.LogicalInversion:
                    leExpression = Convert(expression as ILogicalInversionExpression); break;
                case LanguageElementType.LogicalOperation:
                    leExpression = Convert(expression as ILogicalOperationExpression); break;
                case LanguageElementType.ParenthesizedExpression:
                    leExpression = Convert(expression as IParenthesizedExpression); break;
                case LanguageElementType.RelationalOperation:
                    leExpression = Convert(expression as IRelationalOperationExpression); break;
                case LanguageElementType.ReDimExpression:
                    leExpression = Convert(expression as IReDimExpression); break;
                case LanguageElementType.SizeOfExpression:
                    leExpression = Convert(expression as ISizeOfExpression); break;
                case LanguageElementType.TypeOfExpression:
                    leExpression = Convert(expression as ITypeOfExpression); break;
                case LanguageElementType.MemberAccessExpression:
                    leExpression = Convert(expression as IMemberAccessExpression); break;
                case LanguageElementType.NullCoalescingExpression:
                    leExpression = Convert(expression as INullCoalescingExpression); break;
                case LanguageElementType.PrimitiveExpression:
                    leExpression = Convert(expression as IPrimitiveExpression); break;
                case LanguageElementType.TypeCastExpression:
                // All of these cast kinds share the TypeCastExpression converter, so a cast such
                // as one to Integer or String comes out as a plain TypeCastExpression whatever
                // cast keyword the element had.
                case LanguageElementType.CastToBooleanExpression:
                case LanguageElementType.CastToCharExpression:
                case LanguageElementType.CastToDecimalExpression:
                case LanguageElementType.CastToIntegerAndRelatedExpression:
                case LanguageElementType.CastToSingleExpression:
                case LanguageElementType.CastToStringExpression:
                    leExpression = Convert(expression as ITypeCastExpression); break;
                case LanguageElementType.CastTargetExpression:
                    leExpression = Convert(expression as ICastTargetExpression); break;
                case LanguageElementType.CTypeExpression:
                    leExpression = Convert(expression as ICTypeExpression); break;
                case LanguageElementType.DirectCastExpression:
                    leExpression = Convert(expression as IDirectCastExpression); break;
                case LanguageElementType.TypeCheckExpression:
                    leExpression = Convert(expression as ITypeCheckExpression); break;
                case LanguageElementType.TypeOfIsExpression:
                    leExpression = Convert(expression as ITypeOfIsExpression); break;
                case LanguageElementType.UnaryDecrement:
                    leExpression = Convert(expression as IUnaryDecrementExpression); break;
                case LanguageElementType.UnaryIncrement:
                    leExpression = Convert(expression as IUnaryIncrementExpression); break;
                case LanguageElementType.UnaryOperatorExpression:
                    leExpression = Convert(expression as IUnaryOperatorExpression); break;
                case LanguageElementType.ParenthesizedTypeReferenceExpression:
                    // This kind uses a dedicated converter rather than the general parenthesized
                    // one, so the resulting node type marks it as a parenthesized type reference.
                    leExpression = ConvertParenthesizedTypeReferenceExpression(expression as IParenthesizedExpression); break;
                case LanguageElementType.ElementReferenceExpression:
                case LanguageElementType.TypedElementReference:
                case LanguageElementType.AggregateElementReferenceExpression:
                    // All three reference kinds enter one converter, which tests more specific
                    // interfaces first and uses ElementType only to pick the aggregate form at the
                    // end.
                    leExpression = Convert(expression as IElementReferenceExpression); break;
                case LanguageElementType.XmlElementReferenceExpression:
                    leExpression = Convert(expression as IXmlElementReferenceExpression); break;
                case LanguageElementType.XmlAttributeReferenceExpression:
                    leExpression = Convert(expression as IXmlAttributeReferenceExpression); break;
                case LanguageElementType.QualifiedAliasExpression:
                    leExpression = Convert(expression as IQualifiedAliasExpression); break;
                case LanguageElementType.ObjectCreationExpression:
                    leExpression = Convert(expression as IObjectCreationExpression); break;
                case LanguageElementType.IndexerExpression:
                    leExpression = Convert(expression as IIndexerExpression); break;
                case LanguageElementType.MethodReferenceExpression:
                    leExpression = Convert(expression as IMethodReferenceExpression); break;
                case LanguageElementType.DelegateExpression:
                    // Delegate expressions are built as plain MethodReferenceExpression nodes, the
                    // same as method references.
                    leExpression = Convert(expression as IMethodReferenceExpression); break;
                case LanguageElementType.FunctionPointerExpression:
                    // Function pointer expressions are converted by the object-creation converter,
                    // so they become ObjectCreationExpression nodes with a type, arguments and
                    // optional initializer.
                    leExpression = Convert(expression as IObjectCreationExpression); break;
                case LanguageElementType.ArrayCreateOperatorExpression:
                    // The array-create operator shares the array-create converter with
                    // ArrayCreateExpression, giving the same node type for both.
                    leExpression = Convert(expression as IArrayCreateExpression); break;
                case LanguageElementType.QualifiedElementReferenceExpression:
                    leExpression = Convert(expression as IQualifiedElementReferenceExpression); break;
                case LanguageElementType.PointerElementReferenceExpression:
                    // The pointer kind shares the qualified-reference converter, which picks
                    // PointerElementReference from ElementType.
                    leExpression = Convert(expression as IQualifiedElementReferenceExpression); break;
                case LanguageElementType.MethodCallExpression:
                    leExpression = Convert(expression as IMethodCallExpression); break;
                case LanguageElementType.AggregateMethodCallExpression:
                    // The aggregate call kind goes through the same method-call converter, which
                    // checks ElementType to build an AggregateMethodCallExpression.
                    leExpression = Convert(expression as IMethodCallExpression); break;
                case LanguageElementType.GetXmlNamespaceOperator:
                    leExpression = Convert(expression as IGetXmlNamespaceOperator); break;
                case LanguageElementType.TypeReferenceExpression:
                case LanguageElementType.AttributeTypeReference:
                    // Type references go through the Convert wrapper to BuildTypeReference, which
                    // also handles generic arguments, array ranks and pointer, reference and
                    // nullable flags.
                    leExpression = Convert(expression as ITypeReferenceExpression); break;
                case LanguageElementType.FunctionPointerTypeReference:
                    leExpression = Convert(expression as IFunctionPointerTypeReference); break;
                case LanguageElementType.VectorExpression:
                    // Vector kinds are built as ordinary type references from their name, base
                    // type and type arguments.
                    leExpression = Convert(expression as ITypeReferenceExpression); break;
                case LanguageElementType.DelegateTypeReference:
                    leExpression = Convert(expression as IMethodReferenceExpression); break;
                case LanguageElementType.QualifiedNestedReference:
                    leExpression = Convert(expression as IQualifiedNestedReference); break;
                case LanguageElementType.QualifiedTypeReference:
                    // Qualified type references use the qualified-reference converter, and since
                    // their ElementType matches none of its special kinds they become plain
                    // QualifiedElementReference nodes.
                    leExpression = Convert(expression as IQualifiedElementReferenceExpression); break;
                case LanguageElementType.MapExpression:
                    // Map kinds are also built as ordinary type references.
                    leExpression = Convert(expression as ITypeReferenceExpression); break;
                case LanguageElementType.SubRangeTypeReference:
                case LanguageElementType.DeleteExpression:
                    leExpression = Convert(expression as IDeleteExpression); break;
                case LanguageElementType.ComplexExpression:
                    // A complex expression keeps its parts as an ordered list of converted
                    // expressions.
                    leExpression = Convert(expression as IComplexExpression); break;
                case LanguageElementType.XmlExpression:
                    leExpression = Convert(expression as IXmlExpression); break;
                case LanguageElementType.ShortInitializeExpression:
                    // Short initializers take their arguments through the dedicated
                    // ConvertArguments overload, which passes the list on even when it is null.
                    leExpression = Convert(expression as IShortInitializeExpression); break;
                case LanguageElementType.EmptyArgumentExpression:
                    leExpression = Convert(expression as IEmptyArgumentExpression); break;
            }

            // The statement flag is copied for every converted expression here, so individual
            // converters need not set it.
            if (leExpression != null)
                leExpression.IsStatement = expression.IsStatement;

            return leExpression;
        }

        #endregion
        #region TypeReferenceExpressions
        /// <summary>
        /// Built recursively from the innermost base type outward. An array type wraps its base
        /// with the given rank, for example int[,] becomes a reference to int with rank 2; a
        /// non-array type with a base keeps its own name and links the base afterwards.
        /// </summary>
        internal static TypeReferenceExpression BuildTypeReference(ITypeReferenceExpression type)
        {
            if (type == null)
                return null;

            // The recursion follows BaseType until it is null, so the innermost reference is
            // created first and each outer level wraps or links the one built before it.
            TypeReferenceExpression baseTypeReference = BuildTypeReference(type.BaseType);
            TypeReferenceExpression result = null;

            if (baseTypeReference != null)
            {
                // IsArrayType is consulted only when there is a base; an array-marked type with no
                // base falls to the name-only branch below and gets no rank.
                if (type.IsArrayType)
                    result = new TypeReferenceExpression(baseTypeReference, type.Rank);
                else
                {
                    // The name-only constructor is used and the base linked after creation, so a
                    // non-array type with a base keeps its own name rather than taking the base's.
                    result = new TypeReferenceExpression(type.Name);
                    result.SetBaseTypeAfterCreation(baseTypeReference);
                }
            }
            else
                result = new TypeReferenceExpression(type.Name);

            // Pointer is set before reference, so if both flags are set the reference kind wins.
            if (type.IsPointerType)
                result.TypeReferenceType = TypeReferenceType.PointerType;

            if (type.IsReferenceType)
                result.TypeReferenceType = TypeReferenceType.ReferenceType;

            // IsNullable is only ever set to true here, never cleared, so a reference built
            // without the flag keeps its constructed default.
            if (type.IsNullable)
                result.IsNullable = true;

            // The 'as' cast gives null for a type that is not an IReferenceExpression, and
            // ConvertNameQualifier then returns without change, leaving no qualifier.
            ConvertNameQualifier(result, type as IReferenceExpression);

            // Type arguments are read only for generic types; for others the collection is left as
            // built.
            if (!type.IsGeneric)
                return result;

            if (result != null)
                foreach (TypeReferenceExpression argument in BuildTypeReferences(type.TypeArguments))
                    result.AddTypeArgument(argument);

            return result;
        }
        /// <summary>
        /// Always returns a collection, empty for null or empty input.
        /// </summary>
        private static TypeReferenceExpressionCollection BuildTypeReferences(ITypeReferenceExpressionCollection typeRefs)
        {
            if (typeRefs == null || typeRefs.Count == 0)
                return new TypeReferenceExpressionCollection();

            TypeReferenceExpressionCollection result = new TypeReferenceExpressionCollection();
            int count = typeRefs.Count;
            for (int i = 0; i < count; i++)
                result.Add(BuildTypeReference(typeRefs[i]));

            return result;
        }
        #endregion
        #region PrimitiveExpressions
        /// <summary>
        /// A value containing a backslash is wrapped in double quotes, others are returned
        /// unchanged; for example the text a\b becomes "a\b" with quotes, while abc stays abc. Null
        /// is returned as null.
        /// </summary>
        private static string FixEscapedString(string escapedString)
        {
            if (escapedString == null)
                return escapedString;
            if (escapedString.Contains(@"\"))
                return "\"" + escapedString + "\"";
            else
                return escapedString;
        }
        /// <summary>
        /// Wraps the value in verbatim-string delimiters, so abc becomes @"abc"; a null value
        /// yields @"" because string concatenation treats null as empty.
        /// </summary>
        private static string FixVerbatimString(string verbatimString)
        {
            return "@\"" + verbatimString + "\"";
        }
        /// <summary>
        /// The display text and the raw value are kept separately: the text is quoted for strings,
        /// while PrimitiveValue keeps the original object. A null value gives empty text.
        /// </summary>
        private static PrimitiveExpression Convert(IPrimitiveExpression expression)
        {
            if (expression == null)
                return null;
            Object value = expression.Value;
            // ToString gives the display text of the boxed value; for example an integer 42 gives
            // 42 and a boolean true gives True, the .NET spelling.
            string stringValue = (value == null) ? string.Empty : value.ToString(); //yes, String.Empty

            if (expression.PrimitiveType == PrimitiveType.String)
            {
                // Verbatim strings get @-quote delimiters, while regular strings are quoted only
                // when they contain a backslash, so a regular string such as hello keeps its bare
                // text.
                if (expression.IsVerbatimString)
                    stringValue = FixVerbatimString(stringValue);
                else
                    stringValue = FixEscapedString(stringValue);
            }

            // The lite element's first range is passed to the constructor; ConvertLocation below
            // sets the name range and whole range again from the same element.
            PrimitiveExpression result = new PrimitiveExpression(stringValue, expression.FirstRange);
            // The verbatim flag is stored for every literal, not only strings, taking whatever
            // value the lite element reports.
            result.IsVerbatimStringLiteral = expression.IsVerbatimString;
            // Non-string literals have their Name cleared after construction, so only string
            // literals keep the text as their name.
            if (expression.PrimitiveType != PrimitiveType.String)
                result.Name = null;

            // PrimitiveValue keeps the original object, so a literal 42 stays an integer value
            // while its text is 42, and the primitive kind is copied alongside it.
            result.PrimitiveValue = value;
            result.PrimitiveType = expression.PrimitiveType;

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        #endregion
        private static TypeReferenceExpression Convert(ITypeReferenceExpression type)
        {
            // A thin wrapper that lets the ConvertExpression switch call Convert for type
            // references the same way it does for every other kind.
            return BuildTypeReference(type);
        }
        #region Expressions
        /// <summary>
        /// Returns null for a null collection; entries that convert to null are dropped, so
        /// argument positions may shift.
        /// </summary>
        private static ExpressionCollection ConvertExpressions(IExpressionCollection expressions)
        {
            if (expressions == null)
                return null;
            ExpressionCollection list = new ExpressionCollection();

            int count = expressions.Count;
            for (int i = 0; i < count; i++)
            {
                // For arguments a, an unconvertible entry, and c, the result holds two
                // expressions, a and c, so later positions move up by one.
                Expression expression = ConvertExpression(expressions[i]);
                if (expression != null)
                    list.Add(expression);
            }

            return list;
        }
        /// <summary>
        /// Returns an empty collection for null or empty input, never null; each entry must be an
        /// IElement or the loop throws on the cast.
        /// </summary>
        private static LanguageElementCollection ConvertElementList(ICollection list)
        {
            LanguageElementCollection result = new LanguageElementCollection();
            if (list == null || list.Count == 0)
                return result;

            foreach (IElement element in list)
            {
                // Each entry goes through the full ConvertElement dispatcher, so the list may hold
                // statements, members or expressions, and entries converting to null are dropped.
                LanguageElement child = ConvertElement(element);
                if (child != null)
                    result.Add(child);
            }

            return result;
        }
        /// <summary>
        /// Adds the converted code children as child nodes of the new element.
        /// </summary>
        private static void ConvertElementNodes(LanguageElement le, IElement element)
        {
            if (le == null || element == null)
                return;

            LanguageElementCollection nodes = ConvertElementList(element.CodeChildren);
            // Children are added as ordinary nodes rather than detail nodes; this is how lambda
            // and anonymous method bodies and XML expression contents are attached.
            if (nodes != null)
                le.AddNodes(nodes);
        }
        /// <summary>
        /// In-expressions, query operators and into elements are added in that order, matching the
        /// clause order of the query.
        /// </summary>
        private static AggregateExpression Convert(IAggregateExpression expression)
        {
            if (expression == null)
                return null;

            AggregateExpression result = new AggregateExpression();

            // from
            ExpressionCollection inExpressions = ConvertExpressions(expression.InExpressions);
            // AddInExpressions receives null when the lite collection is null, because
            // ConvertExpressions returns null in that case; query operators below are handled the
            // same way.
            result.AddInExpressions(inExpressions);

            // queryoperators
            ExpressionCollection queryOperators = ConvertExpressions(expression.QueryOperators);
            result.AddQueryOperators(queryOperators);

            // into
            LanguageElementCollection intoElements = ConvertElementList(expression.IntoElements);
            // Into elements go through ConvertElementList, which never returns null, so
            // AddIntoElements always receives a collection.
            result.AddIntoElements(intoElements);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static FromExpression Convert(IFromExpression expression)
        {
            if (expression == null)
                return null;

            FromExpression result = new FromExpression();
            ExpressionCollection inExpressions = ConvertExpressions(expression.InExpressions);
            // A from expression carries only in-expressions; no query operators or into elements
            // are converted for it.
            result.AddInExpressions(inExpressions);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static InExpression Convert(IInExpression expression)
        {
            if (expression == null)
                return null;

            // The query identifier goes through the general dispatcher, which reaches the
            // query-identifier converter through ConvertStatement; any other result becomes null
            // through the cast.
            QueryIdent queryIdent = ConvertElement(expression.QueryIdent) as QueryIdent;
            // The source collection of the in-clause is converted as an ordinary expression.
            Expression source = ConvertExpression(expression.Expression);
            InExpression result = new InExpression(queryIdent, source);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        /// <summary>
        /// Shared by join and join-into: sets the in clause, join and equals expressions, then
        /// location and fake flag.
        /// </summary>
        private static void ConvertJoinExpressionBase(IJoinExpression expression, JoinExpressionBase le)
        {
            if (expression == null || le == null)
                return;
            
            // The join's in clause is converted as an expression and kept only if it becomes an
            // InExpression.
            InExpression joinClause = ConvertExpression(expression.InExpression) as InExpression;
            // Join and equals expressions are kept as two separate lists, each converted in order
            // and each dropping entries that do not convert.
            ExpressionCollection joinArguments = ConvertExpressions(expression.JoinExpressions);
            ExpressionCollection equalsArguments = ConvertExpressions(expression.EqualsExpressions);

            le.SetInExpression(joinClause);
            le.AddJoinExpressions(joinArguments);
            le.AddEqualsExpressions(equalsArguments);

            ConvertLocation(le, expression);
            ConvertFakeFlag(le, expression);
        }
        private static JoinExpression Convert(IJoinExpression expression)
        {
            if (expression == null)
                return null;

            JoinExpression result = new JoinExpression();
            ConvertJoinExpressionBase(expression, result);

            return result;
        }
        /// <summary>
        /// Into elements are added after the shared join parts.
        /// </summary>
        private static JoinIntoExpression Convert(IJoinIntoExpression expression)
        {
            if (expression == null)
                return null;

            JoinIntoExpression result = new JoinIntoExpression();
            // The shared base has already set location and fake flag on the result, so this
            // converter does not call them again.
            ConvertJoinExpressionBase(expression, result);
            
            LanguageElementCollection intoElements = ConvertElementList(expression.IntoElements);
            result.AddIntoElements(intoElements);

            return result;
        }
        /// <summary>
        /// The translation is set only when present, and IsTranslation follows it; the code
        /// children are added as detail nodes after location is set.
        /// </summary>
        private static QueryExpression Convert(IQueryExpression expression)
        {
            if (expression == null)
                return null;

            QueryExpression result = new QueryExpression();

            // A query without a translation leaves Translation unset and IsTranslation at its
            // default.
            if (expression.Translation != null)
            {
                IExpression translation = expression.Translation;
                Expression convertedTranslation = ConvertExpression(translation);
                result.Translation = convertedTranslation;
                result.IsTranslation = true;
            }
            
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);
            
            // The code children are converted in full and added as detail nodes, unlike lambda
            // bodies, whose children become ordinary nodes.
            LanguageElementCollection converted = ConvertElementList(expression.CodeChildren);
            result.AddDetailNodes(converted);

            return result;
        }
        private static LetExpression Convert(ILetExpression expression)
        {
            if (expression == null)
                return null;

            // Declarations are converted through ConvertElement, so each let declaration becomes
            // whatever node its element kind maps to.
            LanguageElementCollection declarations = ConvertElementList(expression.Declarations);

            LetExpression result = new LetExpression();
            result.AddDeclarations(declarations);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static WhereExpression Convert(IWhereExpression expression)
        {
            if (expression == null)
                return null;

            // The where clause may be any expression; one that fails to convert gives a node with
            // a null condition.
            Expression source = ConvertExpression(expression.WhereClause);
            WhereExpression result = new WhereExpression(source);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static OrderingExpression Convert(IOrderingExpression expression)
        {
            if (expression == null)
                return null;

            Expression ordering = ConvertExpression(expression.Ordering);
            // Order is passed first, then the converted expression; an ordering that fails to
            // convert still produces a node with a null ordering.
            OrderingExpression result = new OrderingExpression(expression.Order, ordering);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static OrderByExpression Convert(IOrderByExpression expression)
        {
            if (expression == null)
                return null;

            OrderByExpression result = new OrderByExpression();

            // The converted collection is passed as IEnumerable<IElement>; with a null lite
            // collection ConvertExpressions returns null and that null is passed on.
            IEnumerable<IElement> orderings = ConvertExpressions(expression.Orderings);
            result.AddOrderings(orderings);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static SelectExpression Convert(ISelectExpression expression)
        {
            if (expression == null)
                return null;

            // Returned elements use ConvertElement rather than ConvertExpression, so entries that
            // are not expressions are also kept.
            LanguageElementCollection returnedElements = ConvertElementList(expression.ReturnedElements);

            SelectExpression result = new SelectExpression();

            result.AddReturnedElements(returnedElements);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static IntoExpression Convert(IIntoExpression expression)
        {
            if (expression == null)
                return null;

            // The into target is expected to convert to a QueryIdent; any other result becomes
            // null through the cast.
            QueryIdent target = ConvertElement(expression.IntoTarget) as QueryIdent;

            IntoExpression result = new IntoExpression(target);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static GroupByExpression Convert(IGroupByExpression expression)
        {
            if (expression == null)
                return null;

            // Group, by and into lists are built independently, each empty when its lite list is
            // null or empty, then added in that order.
            LanguageElementCollection group = ConvertElementList(expression.GroupList);
            LanguageElementCollection by = ConvertElementList(expression.ByList);
            LanguageElementCollection into = ConvertElementList(expression.IntoElements);

            GroupByExpression result = new GroupByExpression();
            result.AddGroupElements(group);
            result.AddByElements(by);
            result.AddIntoElements(into);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        /// <summary>
        /// Parameters are converted after location is set, then the body from the code children.
        /// </summary>
        private static AnonymousMethodExpression ConvertLambdaExpression(ILambdaExpression expression)
        {
            if (expression == null)
                return null;
            // Location and fake flag are set right after construction, before parameters and body
            // are added.
            LambdaExpression result = new LambdaExpression();
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);
            result.AddParameters(ConvertParameters(expression.Parameters));
            // The async flag is copied so an async lambda stays marked as such in the new node.
            result.IsAsynchronous = expression.IsAsynchronous;
            ConvertElementNodes(result, expression);

            return result;
        }
        /// <summary>
        /// ParameterListOmitted is kept so a delegate written without parentheses stays
        /// distinguishable from one with an empty list.
        /// </summary>
        private static AnonymousMethodExpression ConvertAnonymousMethodExpression(IAnonymousMethodExpression expression)
        {
            if (expression == null)
                return null;
            AnonymousMethodExpression result = new AnonymousMethodExpression();
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);
            result.IsAsynchronous = expression.IsAsynchronous;
            // The omitted-list flag is copied before parameters are added, so an empty parameter
            // list and an omitted one both add no parameters yet remain distinct.
            result.ParameterListOmitted = expression.ParameterListOmitted;
            result.AddParameters(ConvertParameters(expression.Parameters));
            ConvertElementNodes(result, expression);

            return result;
        }
        /// <summary>
        /// Returns null when the element has no type, so the caller can try the other
        /// anonymous-method builders; only a typed element becomes a LambdaFunctionExpression.
        /// </summary>
        private static AnonymousMethodExpression ConvertLambdaFunction(IAnonymousMethodExpression expression)
        {
            if (expression == null)
                return null;
            // The type is read through IHasType; an element without that interface, or with a null
            // Type, is not treated as a lambda function here.
            IHasType hasTypeResult = expression as IHasType;
            if (hasTypeResult == null || hasTypeResult.Type == null)
                return null;
            LambdaFunctionExpression result = new LambdaFunctionExpression();
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);
            result.AddParameters(ConvertParameters(expression.Parameters));
            result.IsAsynchronous = expression.IsAsynchronous;
            ConvertElementNodes(result, expression);
            if (hasTypeResult.Type != null)
            {
            	// The return type is built through the type-reference wrapper, so generic and
            	// array return types keep their structure.
            	TypeReferenceExpression returnType = Convert(hasTypeResult.Type);
            	result.SetType(returnType);
            }
            return result;
        }
        /// <summary>
        /// The three builders are tried in order: a typed lambda function, then a lambda, then a
        /// plain anonymous method. ConvertLambdaFunction returns null unless the element carries a
        /// type, which is what lets an untyped lambda fall through to the next builder.
        /// </summary>
        private static AnonymousMethodExpression Convert(IAnonymousMethodExpression expression)
        {
            if (expression == null)
                return null;

            AnonymousMethodExpression result = ConvertLambdaFunction(expression);
            if (result != null)
                return result;

            // Only elements that also implement ILambdaExpression try the lambda builder; others
            // go straight to the plain anonymous method below.
            ILambdaExpression lambdaResult = expression as ILambdaExpression;
            if (lambdaResult != null)
            {
                result = ConvertLambdaExpression(lambdaResult);
                if (result != null)
                    return result;
            }

            // ConvertAnonymousMethodExpression returns a node for any non-null input, so this step
            // is the final fallback of the chain.
            result = ConvertAnonymousMethodExpression(expression);
            if (result != null)
                return result;

            return null;
        }
        /// <summary>
        /// The node type is chosen from ElementType; a collection initializer gets an
        /// ObjectCollectionInitializer.
        /// </summary>
        private static ObjectInitializerExpression Convert(IObjectInitializerExpression expression)
        {
            if (expression == null)
                return null;

            // A plain initializer is created first and replaced for the collection kind; both are
            // then filled the same way.
            ObjectInitializerExpression result = new ObjectInitializerExpression();
            if (expression.ElementType == LanguageElementType.CollectionInitializerExpression)
                result = new ObjectCollectionInitializer();
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            // Initializers such as member initializers become expressions in order, and ones that
            // fail to convert are dropped.
            ExpressionCollection initializers = ConvertExpressions(expression.Initializers);
            result.AddInitializers(initializers);

            return result;
        }
        private static MemberInitializerExpression Convert(IMemberInitializerExpression expression)
        {
            if (expression == null)
                return null;

            // Only the member name string is kept, not a reference node; the assigned value is
            // converted recursively and may be null.
            Expression initValue = ConvertExpression(expression.Value);
            MemberInitializerExpression result = new MemberInitializerExpression(expression.Name, initValue);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static AddressOfExpression Convert(IAddressOfExpression expression)
        {
            if (expression == null)
                return null;

            // The inner expression is converted recursively; the AddressOf node only wraps it.
            Expression innerExp = ConvertExpression(expression.Expression);
            AddressOfExpression result = new AddressOfExpression(innerExp);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static ArgumentDirectionExpression Convert(IArgumentDirectionExpression expression)
        {
            if (expression == null)
                return null;

            Expression passExp = ConvertExpression(expression.Expression);
            // The direction is passed unchanged with the converted expression, so a ref argument
            // keeps its direction on the new node.
            ArgumentDirectionExpression result = new ArgumentDirectionExpression(expression.Direction, passExp);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static ArrayCreateExpression Convert(IArrayCreateExpression expression)
        {
            if (expression == null)
                return null;

            // The base type goes through the expression dispatcher and is kept only as a
            // TypeReferenceExpression; the initializer likewise only as an
            // ArrayInitializerExpression.
            TypeReferenceExpression baseType = ConvertExpression(expression.BaseType) as TypeReferenceExpression;
            ArrayInitializerExpression initializer = ConvertExpression(expression.Initializer) as ArrayInitializerExpression;
            // For an array created with two dimension sizes, the dimensions become two
            // expressions; a null lite list passes null to the constructor.
            ExpressionCollection dimensions = ConvertExpressions(expression.Dimensions);
            ArrayCreateExpression result = new ArrayCreateExpression(baseType, dimensions, initializer);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static ArrayInitializerExpression Convert(IArrayInitializerExpression expression)
        {
            if (expression == null)
                return null;

            ArrayInitializerExpression result = new ArrayInitializerExpression();
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            // Initializer values are added after location is set, in order, dropping any that do
            // not convert.
            ExpressionCollection initializers = ConvertExpressions(expression.Initializers);
            result.AddInitializers(initializers);

            return result;
        }
        /// <summary>
        /// The operator text is passed empty and the operator kind is assigned afterwards.
        /// </summary>
        private static AssignmentExpression Convert(IAssignmentExpression expression)
        {
            if (expression == null)
                return null;

            // The left side is converted before the right, with the operator kind read between
            // them.
            Expression leftSide = ConvertExpression(expression.LeftSide);
            AssignmentOperatorType assignmentOperator = expression.AssignmentOperatorType;
            Expression rightSide = ConvertExpression(expression.RightSide);

            AssignmentExpression result = new AssignmentExpression(leftSide, string.Empty, rightSide);
            result.AssignmentOperator = assignmentOperator;

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static AttributeVariableInitializer Convert(IAttributeVariableInitializer expression)
        {
            if (expression == null)
                return null;

            Expression leftSide = ConvertExpression(expression.LeftSide);
            Expression rightSide = ConvertExpression(expression.RightSide);

            AttributeVariableInitializer result = new AttributeVariableInitializer();
            // Both sides are set through properties after construction rather than through the
            // constructor.
            result.LeftSide = leftSide;
            result.RightSide = rightSide;

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static BaseReferenceExpression Convert(IBaseReferenceExpression expression)
        {
            if (expression == null)
                return null;

            // Only location and fake flag are carried over for a base reference, which has no
            // operands.
            BaseReferenceExpression result = new BaseReferenceExpression();

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static ThisReferenceExpression Convert(IThisReferenceExpression expression)
        {
            if (expression == null)
                return null;

            // As with the base reference, a this reference gets only location and fake flag.
            ThisReferenceExpression result = new ThisReferenceExpression();

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static MyClassExpression Convert(IMyClassExpression expression)
        {
            if (expression == null)
                return null;

            MyClassExpression result = new MyClassExpression();

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static EqualsExpression Convert(IEqualsExpression expression)
        {
            if (expression == null)
                return null;

            Expression leftSide = ConvertExpression(expression.LeftSide);
            Expression rightSide = ConvertExpression(expression.RightSide);
            // The two operands are passed to the constructor in lite order.
            EqualsExpression result = new EqualsExpression(leftSide, rightSide);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static BinaryOperatorExpression Convert(IBinaryOperatorExpression expression)
        {
            if (expression == null)
                return null;

            Expression leftSide = ConvertExpression(expression.LeftSide);
            Expression rightSide = ConvertExpression(expression.RightSide);
            BinaryOperatorExpression result = new BinaryOperatorExpression(leftSide, rightSide);

            // The operator kind is assigned after construction, since the constructor here takes
            // only the two operands.
            result.BinaryOperator = expression.BinaryOperator;

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static CheckedExpression Convert(ICheckedExpression expression)
        {
            if (expression == null)
                return null;

            Expression innerExp = ConvertExpression(expression.Expression);
            // The checked node wraps the converted inner expression.
            CheckedExpression result = new CheckedExpression(innerExp);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static UncheckedExpression Convert(IUncheckedExpression expression)
        {
            if (expression == null)
                return null;

            Expression innerExp = ConvertExpression(expression.Expression);
            // The unchecked node wraps the converted inner expression in the same way as the
            // checked form.
            UncheckedExpression result = new UncheckedExpression(innerExp);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static ConditionalExpression Convert(IConditionalExpression expression)
        {
            if (expression == null)
                return null;

            // All three parts are converted independently, and a part that fails to convert
            // becomes null in the node.
            Expression condition = ConvertExpression(expression.Condition);
            Expression trueExp = ConvertExpression(expression.TrueExpression);
            Expression falseExp = ConvertExpression(expression.FalseExpression);
            ConditionalExpression result = new ConditionalExpression(condition, trueExp, falseExp);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        /// <summary>
        /// Only the condition and false branch are carried over.
        /// </summary>
        private static IfOperatorExpression Convert(IIfOperatorExpression expression)
        {
            if (expression == null)
                return null;

            Expression condition = ConvertExpression(expression.Condition);
            Expression falseExp = ConvertExpression(expression.FalseExpression);
            IfOperatorExpression result = new IfOperatorExpression(condition, falseExp);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        /// <summary>
        /// The left side is the value being cast and the right side the target type.
        /// </summary>
        private static ConditionalTypeCast Convert(IConditionalTypeCast expression)
        {
            if (expression == null)
                return null;

            Expression target = ConvertExpression(expression.LeftSide);
            Expression typeReference = ConvertExpression(expression.RightSide);
            ConditionalTypeCast result = new ConditionalTypeCast(target, typeReference);
            // IsIfOperator is carried over unchanged from the lite element.
            result.IsIfOperator = expression.IsIfOperator;

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static DefaultValueExpression Convert(IDefaultValueExpression expression)
        {
            if (expression == null)
                return null;

            // A default-value expression keeps its type only if it converts to a
            // TypeReferenceExpression.
            TypeReferenceExpression typeRef = ConvertExpression(expression.TypeReference) as TypeReferenceExpression;
            DefaultValueExpression result = new DefaultValueExpression(typeRef);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static Is Convert(IIsExpression expression)
        {
            if (expression == null)
                return null;

            // The left side becomes the source and the right side the value in the Is node.
            Expression source = ConvertExpression(expression.LeftSide);
            Expression value = ConvertExpression(expression.RightSide);
            Is result = new Is(source, value);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static IsNot Convert(IIsNotExpression expression)
        {
            if (expression == null)
                return null;

            // The IsNot node takes its operands the same way as Is.
            Expression source = ConvertExpression(expression.LeftSide);
            Expression value = ConvertExpression(expression.RightSide);
            IsNot result = new IsNot(source, value);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        /// <summary>
        /// The post-operator flag is kept so prefix and postfix forms stay distinct.
        /// </summary>
        private static LogicalInversion Convert(ILogicalInversionExpression expression)
        {
            if (expression == null)
                return null;

            Expression target = ConvertExpression(expression.Expression);
            LogicalInversion result = new LogicalInversion(target, expression.IsPostOperator);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static LogicalOperation Convert(ILogicalOperationExpression expression)
        {
            if (expression == null)
                return null;

            Expression leftSide = ConvertExpression(expression.LeftSide);
            Expression rightSide = ConvertExpression(expression.RightSide);
            // The operator is passed between the operands, so a && b gives left a, the and
            // operator, and right b.
            LogicalOperator logicalOperator = expression.LogicalOperator;
            LogicalOperation result = new LogicalOperation(leftSide, logicalOperator, rightSide);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static Expression Convert(IAwaitExpression expression)
        {
            if (expression == null)
                return null;
            
            // The awaited expression comes from SourceExpression; this converter's return type is
            // Expression rather than AwaitExpression.
            Expression source = ConvertExpression(expression.SourceExpression);
            AwaitExpression result = new AwaitExpression(source);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static ParenthesizedExpression Convert(IParenthesizedExpression expression)
        {
            if (expression == null)
                return null;

            // Parentheses are kept as a node around the inner expression instead of being dropped.
            Expression innerExpression = ConvertExpression(expression.Expression);
            ParenthesizedExpression result = new ParenthesizedExpression(innerExpression);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static RelationalOperation Convert(IRelationalOperationExpression expression)
        {
            if (expression == null)
                return null;

            Expression leftSide = ConvertExpression(expression.LeftSide);
            Expression rightSide = ConvertExpression(expression.RightSide);
            RelationalOperator relationalOperator = expression.RelationalOperator;
            // For a < b the constructor receives left a, the less-than operator, and right b.
            RelationalOperation result = new RelationalOperation(leftSide, relationalOperator, rightSide);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static ReDimExpression Convert(IReDimExpression expression)
        {
            if (expression == null)
                return null;

            Expression operand = ConvertExpression(expression.Expression);
            // Modifiers go through ConvertElement, so array name modifiers reach the
            // array-name-modifier converter by way of ConvertStatement.
            LanguageElementCollection modifiers = ConvertElementList(expression.Modifiers);

            ReDimExpression result = new ReDimExpression();
            result.Expression = operand;
            result.AddModifiers(modifiers);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static SizeOfExpression Convert(ISizeOfExpression expression)
        {
            if (expression == null)
                return null;

            // Unlike typeof, the sizeof operand is kept as any expression, not only a type
            // reference.
            Expression typeReference = ConvertExpression(expression.TypeReference);

            SizeOfExpression result = new SizeOfExpression(typeReference);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }

        private static TypeOfExpression Convert(ITypeOfExpression expression)
        {
            if (expression == null)
                return null;

            // A typeof operand that does not convert to a TypeReferenceExpression gives a node
            // with a null type.
            TypeReferenceExpression typeReference = ConvertExpression(expression.TypeReference) as TypeReferenceExpression;
      
            TypeOfExpression result = new TypeOfExpression(typeReference);
            
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static MemberAccessExpression Convert(IMemberAccessExpression expression)
        {
            if (expression == null)
                return null;

            // Only location and fake flag are carried over for a member access.
            MemberAccessExpression result = new MemberAccessExpression();

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static NullCoalescingExpression Convert(INullCoalescingExpression expression)
        {
            if (expression == null)
                return null;

            Expression source = ConvertExpression(expression.LeftSide);
            Expression value = ConvertExpression(expression.RightSide);

            NullCoalescingExpression result = new NullCoalescingExpression(source, value);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static TypeCastExpression Convert(ITypeCastExpression expression)
        {
            if (expression == null)
                return null;

            // Type and target are converted separately, and the type is kept only if it is a
            // TypeReferenceExpression.
            TypeReferenceExpression type = ConvertExpression(expression.TypeReference) as TypeReferenceExpression;
            Expression target = ConvertExpression(expression.Target);

            TypeCastExpression result = new TypeCastExpression(type, target);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static CastTargetExpression Convert(ICastTargetExpression expression)
        {
            if (expression == null)
                return null;

            // The cast-target node takes its type and target the same way as the plain cast.
            TypeReferenceExpression type = ConvertExpression(expression.TypeReference) as TypeReferenceExpression;
            Expression target = ConvertExpression(expression.Target);

            CastTargetExpression result = new CastTargetExpression(type, target);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static CTypeExpression Convert(ICTypeExpression expression)
        {
            if (expression == null)
                return null;

            // CType keeps its type only as a TypeReferenceExpression, with the target as any
            // expression.
            TypeReferenceExpression type = ConvertExpression(expression.TypeReference) as TypeReferenceExpression;
            Expression target = ConvertExpression(expression.Target);

            CTypeExpression result = new CTypeExpression(type, target);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static DirectCastExpression Convert(IDirectCastExpression expression)
        {
            if (expression == null)
                return null;

            // DirectCast follows the same pattern as CType.
            TypeReferenceExpression type = ConvertExpression(expression.TypeReference) as TypeReferenceExpression;
            Expression target = ConvertExpression(expression.Target);

            DirectCastExpression result = new DirectCastExpression(type, target);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static TypeCheck Convert(ITypeCheckExpression expression)
        {
            if (expression == null)
                return null;

            // Both sides are kept as general expressions here, with no type-reference cast on
            // either.
            Expression leftSide = ConvertExpression(expression.LeftSide);
            Expression rightSide = ConvertExpression(expression.RightSide);

            TypeCheck result = new TypeCheck(leftSide, rightSide);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static TypeOfIsExpression Convert(ITypeOfIsExpression expression)
        {
            if (expression == null)
                return null;

            // The operand may be any expression, while the type must convert to a
            // TypeReferenceExpression.
            Expression operand = ConvertExpression(expression.Expression);
            TypeReferenceExpression typeReference = ConvertExpression(expression.TypeReference) as TypeReferenceExpression;

            TypeOfIsExpression result = new TypeOfIsExpression(operand, typeReference);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        /// <summary>
        /// The post-operator flag separates x-- from --x.
        /// </summary>
        private static UnaryDecrement Convert(IUnaryDecrementExpression expression)
        {
            if (expression == null)
                return null;

            // The operand is converted recursively before the decrement node is built.
            Expression target = ConvertExpression(expression.Expression);
            UnaryDecrement result = new UnaryDecrement(target, expression.IsPostOperator);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        /// <summary>
        /// The post-operator flag separates x++ from ++x.
        /// </summary>
        private static UnaryIncrement Convert(IUnaryIncrementExpression expression)
        {
            if (expression == null)
                return null;

            // The operand is converted recursively before the increment node is built.
            Expression target = ConvertExpression(expression.Expression);
            UnaryIncrement result = new UnaryIncrement(target, expression.IsPostOperator);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        /// <summary>
        /// Unknown and unlisted operators map to an empty string. Pointer and Deref share the
        /// asterisk, and Ref maps to the ampersand.
        /// </summary>
        private static string GetUnaryOperatorText(UnaryOperatorType unaryOperator)
        {
            switch(unaryOperator)
            {
                case UnaryOperatorType.Unknown:
                    return string.Empty;
                // For example Decrement gives -- whether the element was prefix or postfix; the
                // post flag is stored separately on the node.
                case UnaryOperatorType.Decrement:
                    return "--";
                case UnaryOperatorType.Increment:
                    return "++";
                case UnaryOperatorType.Negation:
                    return "-";
                case UnaryOperatorType.Positive:
                    return "+";
                case UnaryOperatorType.Not:
                    return "!";
                case UnaryOperatorType.Ref:
                    return "&";
                case UnaryOperatorType.OnesComplement:
                    return "~";
                case UnaryOperatorType.Pointer:
                case UnaryOperatorType.Deref:
                    return "*";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// The operator text is set from the operator kind, so it reflects the enum value and not
        /// the source spelling.
        /// </summary>
        private static UnaryOperatorExpression Convert(IUnaryOperatorExpression expression)
        {
            if (expression == null)
                return null;

            Expression target = ConvertExpression(expression.Expression);
            UnaryOperatorExpression result = new UnaryOperatorExpression(expression.UnaryOperator, target, expression.IsPostOperator);
            // OperatorText is assigned after construction, so for Negation the text is set to -
            // from the enum value.
            result.OperatorText = GetUnaryOperatorText(expression.UnaryOperator);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        /// <summary>
        /// Specialized reference kinds are checked before the plain reference is built, because all
        /// of them come through this one entry point from ConvertExpression; the qualified form is
        /// tried first, and only an element matching none of them becomes a plain
        /// ElementReferenceExpression.
        /// </summary>
        private static ElementReferenceExpression Convert(IElementReferenceExpression expression)
        {
            if (expression == null)
                return null;

            // The qualified form is tested before the alias and typed forms, so an element
            // implementing several of these becomes a qualified reference.
            IQualifiedElementReferenceExpression qualifiedRef = expression as IQualifiedElementReferenceExpression;
            if (qualifiedRef != null)
                return Convert(qualifiedRef);

            IQualifiedAliasExpression qualifiedAlias = expression as IQualifiedAliasExpression;
            if (qualifiedAlias != null)
                return Convert(qualifiedAlias);

            // A typed reference is tested after the alias form, so an element implementing both is
            // built as an alias.
            ITypedElementReferenceExpression typedRef = expression as ITypedElementReferenceExpression;
            if (typedRef != null)
                return Convert(typedRef);

            IXmlAttributeReferenceExpression xmlAttribRef = expression as IXmlAttributeReferenceExpression;
            if (xmlAttribRef != null)
                return Convert(xmlAttribRef);

            IXmlElementReferenceExpression xmlElemRef = expression as IXmlElementReferenceExpression;
            if (xmlElemRef != null)
                return Convert(xmlElemRef);

            // The aggregate kind is told apart by ElementType rather than by interface, so it must
            // stay below the interface checks to avoid catching a more specific reference.
            if (expression.ElementType == LanguageElementType.AggregateElementReferenceExpression)
                return ConvertAggregateElementReferenceExpression(expression);

            // A plain reference keeps its name and modified flag, and the shared initializer then
            // adds qualifier, location, fake flag and type arguments.
            ElementReferenceExpression result = new ElementReferenceExpression(expression.Name);
            result.IsModified = expression.IsModified;
            InitializeLanguageElementReferenceExpression(result, expression);

            return result;
        }
        private static void ConvertNameQualifier(ReferenceExpressionBase element, IReferenceExpression reference)
        {
            if (element == null || reference == null)
                return;

            if (reference.NameQualifier == null)
                return;

            // When the qualifier is the same object as the source, it is not converted again, so
            // the qualifier of such a reference is left unset here.
            IWithSource srcRef = reference;
            if ((srcRef != null) && (srcRef.Source == reference.NameQualifier))
                return; // optimization

            // The qualifier goes through the general expression dispatcher, so a qualifier that
            // fails to convert sets NameQualifier to null.
            Expression nameQualifier = ConvertExpression(reference.NameQualifier);
            element.NameQualifier = nameQualifier;
        }
        /// <summary>
        /// Every argument is added, including any that fail to convert to a type reference, so the
        /// count matches the lite list.
        /// </summary>
        private static void ConvertTypeArguments(ReferenceExpressionBase le, ITypeReferenceExpressionCollection args)
        {
            if (args == null || args.Count == 0)
                return;

            int count = args.Count;
            for (int i = 0; i < count; i++)
            {
                // For Dictionary<string, int> two arguments are added, in order.
                TypeReferenceExpression typeRef = ConvertExpression(args[i]) as TypeReferenceExpression;
                le.AddTypeArgument(typeRef);
            }
        }
        /// <summary>
        /// The name qualifier is converted before location and fake flag, then type arguments are
        /// added. Both arguments must be non-null.
        /// </summary>
        private static void InitializeLanguageElementReferenceExpression(ElementReferenceExpression element, IElementReferenceExpression expression)
        {
            // IsMulOperator is copied straight from the lite reference before the other steps.
            element.IsMulOperator = expression.IsMulOperator;
            ConvertNameQualifier(element, expression);
            ConvertLocation(element, expression);
            ConvertFakeFlag(element, expression);
            ConvertTypeArguments(element, expression.TypeArguments);
        }
        /// <summary>
        /// Name and modified flag are set here, then the shared reference initialization runs.
        /// </summary>
        private static AggregateElementReferenceExpression ConvertAggregateElementReferenceExpression(IElementReferenceExpression expression)
        {
            AggregateElementReferenceExpression result = new AggregateElementReferenceExpression();
            result.Name = expression.Name;
            result.IsModified = expression.IsModified;
            InitializeLanguageElementReferenceExpression(result, expression);
            return result;
        }
        /// <summary>
        /// Location and fake flag are not copied for this node, only the inner expression. The
        /// argument must not be null.
        /// </summary>
        private static ParenthesizedTypeReferenceExpression ConvertParenthesizedTypeReferenceExpression(IParenthesizedExpression expression)
        {
            ParenthesizedTypeReferenceExpression result = new ParenthesizedTypeReferenceExpression();
            // The inner expression is converted recursively and assigned after construction.
            Expression inner = ConvertExpression(expression.Expression);
            result.Expression = inner;
            return result;
        }
        private static XmlAttributeReferenceExpression Convert(IXmlAttributeReferenceExpression expression)
        {
            if (expression == null)
                return null;

            Expression source = null;

            IWithSource hasSource = expression;
            if (hasSource != null)
                source = ConvertExpression(hasSource.Source);

            // The source is converted before the node is built, since the constructor takes it
            // together with the name and the first name range.
            XmlAttributeReferenceExpression result = new XmlAttributeReferenceExpression(source, expression.Name, expression.FirstNameRange);
            ConvertNameQualifier(result, expression);
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);
            ConvertTypeArguments(result, expression.TypeArguments);

            return result;
        }
        private static XmlElementReferenceExpression Convert(IXmlElementReferenceExpression expression)
        {
            if (expression == null)
                return null;

            Expression source = null;

            IWithSource hasSource = expression;
            if (hasSource != null)
                source = ConvertExpression(hasSource.Source);

            // The XML element reference follows the same steps as the attribute reference.
            XmlElementReferenceExpression result = new XmlElementReferenceExpression(source, expression.Name, expression.FirstNameRange);
            ConvertNameQualifier(result, expression);
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);
            ConvertTypeArguments(result, expression.TypeArguments);

            return result;
        }
        /// <summary>
        /// The node class depends on ElementType: the qualified-element kind maps to the C++ form,
        /// the pointer kind to PointerElementReference, the nested kind to
        /// QualifiedNestedReference, and any other kind to the plain qualified reference.
        /// </summary>
        private static QualifiedElementReference Convert(IQualifiedElementReferenceExpression expression)
        {
            if (expression == null)
                return null;

            Expression source = null;

            IWithSource hasSource = expression;
            if (hasSource != null)
                source = ConvertExpression(hasSource.Source);

            QualifiedElementReference result = null;
            if (expression.ElementType == LanguageElementType.QualifiedElementReferenceExpression)
                result = new CppQualifiedElementReference(source, expression.Name, expression.FirstNameRange);
            else if (expression.ElementType == LanguageElementType.PointerElementReferenceExpression)
                result = new PointerElementReference(source, expression.Name, expression.FirstNameRange);
            else if (expression.ElementType == LanguageElementType.QualifiedNestedReference)
                result = new QualifiedNestedReference(source, expression.Name, expression.FirstNameRange);
            else
                result = new QualifiedElementReference(source, expression.Name, expression.FirstNameRange);

            // IsModified is copied for each of the four node classes before the shared steps.
            result.IsModified = expression.IsModified;
            ConvertNameQualifier(result, expression);
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);
            ConvertTypeArguments(result, expression.TypeArguments);

            return result;
        }
        /// <summary>
        /// The name range passed to the constructor is empty; location is then set from the lite
        /// element.
        /// </summary>
        private static TypedElementReferenceExpression Convert(ITypedElementReferenceExpression expression)
        {
            if (expression == null)
                return null;

            char typeCharacter = expression.TypeCharacter;
            string referenceName = expression.Name;
            bool isModified = expression.IsModified;

            // The type character is stored separately from the name.
            TypedElementReferenceExpression result = new TypedElementReferenceExpression(referenceName, typeCharacter, SourceRange.Empty);
            result.IsModified = isModified;
            ConvertNameQualifier(result, expression);
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);
            ConvertTypeArguments(result, expression.TypeArguments);

            return result;
        }
        private static QualifiedAliasExpression Convert(IQualifiedAliasExpression expression)
        {
            if (expression == null)
                return null;

            QualifiedAliasExpression result = new QualifiedAliasExpression(expression.Name);
            // IsGlobal and IsModified are copied before the shared qualifier, location and
            // type-argument steps.
            result.IsGlobal = expression.IsGlobal;
            result.IsModified = expression.IsModified;
            ConvertNameQualifier(result, expression);
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);
            ConvertTypeArguments(result, expression.TypeArguments);

            return result;
        }
        /// <summary>
        /// The object initializer is attached only when present and only if it converts to an
        /// object initializer.
        /// </summary>
        private static ObjectCreationExpression Convert(IObjectCreationExpression expression)
        {
            if (expression == null)
                return null;

            // The object type is kept only if it converts to a TypeReferenceExpression, so
            // creating Foo with one argument keeps Foo and one argument.
            TypeReferenceExpression typeRef = ConvertExpression(expression.ObjectType) as TypeReferenceExpression;
            ObjectCreationExpression result = new ObjectCreationExpression(typeRef);
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            ExpressionCollection arguments = ConvertExpressions(expression.Arguments);
            result.AddArguments(arguments);

            if (expression.ObjectInitializer != null)
                result.ObjectInitializer = ConvertExpression(expression.ObjectInitializer) as ObjectInitializerExpression;

            return result;
        }
        /// <summary>
        /// Arguments are added after location is set.
        /// </summary>
        private static IndexerExpression Convert(IIndexerExpression expression)
        {
            if (expression == null)
                return null;

            Expression source = null;

            IWithSource hasSource = expression;
            if (hasSource != null)
                source = ConvertExpression(hasSource.Source);

            IndexerExpression result = new IndexerExpression(source);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            // For an indexer with two index values, two arguments are added in order.
            ExpressionCollection arguments = ConvertExpressions(expression.Arguments);
            result.AddArguments(arguments);

            return result;
        }
        private static MethodReferenceExpression Convert(IMethodReferenceExpression expression)
        {
            if (expression == null)
                return null;

            Expression source = null;

            IWithSource hasSource = expression;
            if (hasSource != null)
                source = ConvertExpression(hasSource.Source);

            // Only the source and name go to the constructor; type arguments are added afterwards
            // from the lite element.
            MethodReferenceExpression result = new MethodReferenceExpression(source, expression.Name);
            ConvertNameQualifier(result, expression);
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);
            ConvertTypeArguments(result, expression.TypeArguments);

            return result;
        }
        private static GetXmlNamespaceOperator Convert(IGetXmlNamespaceOperator expression)
        {
            if (expression == null)
                return null;

            GetXmlNamespaceOperator result = new GetXmlNamespaceOperator();
            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);
            // This call resolves to the method-call overload of ConvertArguments, so arguments are
            // filled the same way as for a method call.
            ConvertArguments(expression, result);

            return result;
        }
        /// <summary>
        /// For the aggregate kind the source is passed only if it converted to a method call; any
        /// other source becomes null.
        /// </summary>
        private static MethodCallExpression Convert(IMethodCallExpression expression)
        {
            if (expression == null)
                return null;

            // ConvertSource gives null when the element exposes no source.
            Expression source = ConvertSource(expression);
            MethodCallExpression result = null;
            if (expression.ElementType == LanguageElementType.AggregateMethodCallExpression)
                result = new AggregateMethodCallExpression(source as MethodCallExpression);
            else
                result = new MethodCallExpression(source);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);
            ConvertArguments(expression, result);

            return result;
        }
        private static ShortInitializeExpression Convert(IShortInitializeExpression expression)
        {
            if (expression == null)
                return null;

            ShortInitializeExpression result = new ShortInitializeExpression();

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);
            // This call resolves to the short-initialize overload of ConvertArguments.
            ConvertArguments(expression, result);

            return result;
        }
        private static EmptyArgumentExpression Convert(IEmptyArgumentExpression expression)
        {
            if (expression == null)
                return null;

            EmptyArgumentExpression result = new EmptyArgumentExpression();

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        /// <summary>
        /// Returns null when the operand does not convert, so a delete without a usable operand is
        /// dropped.
        /// </summary>
        private static DeleteExpression Convert(IDeleteExpression expression)
        {
            if (expression == null)
                return null;

            Expression operand = ConvertExpression(expression.Expression);
            if (operand == null)
                return null;

            DeleteExpression result = new DeleteExpression(operand);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static ComplexExpression Convert(IComplexExpression expression)
        {
            if (expression == null)
                return null;

            ComplexExpression result = new ComplexExpression();

            // A complex expression keeps its parts in order, minus any that fail to convert.
            ExpressionCollection exps = ConvertExpressions(expression.Expressions);
            result.AddExpressions(exps);

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            return result;
        }
        private static XmlExpression Convert(IXmlExpression expression)
        {
            if (expression == null)
                return null;

            XmlExpression result = new XmlExpression();

            ConvertLocation(result, expression);
            ConvertFakeFlag(result, expression);

            // XML content nodes come from the code children and are added as ordinary nodes after
            // location is set.
            ConvertElementNodes(result, expression);

            return result;
        }
        #endregion
        #region MemberElements
        /// <summary>
        /// Plain, initialized and const variables all route to ConvertVariable, which picks the
        /// node kind.
        /// </summary>
        private static LanguageElement ConvertMember(IElement element)
        {
            if (element == null)
                return null;
            // Dispatch is by ElementType with an 'as' cast to the expected interface; a failed
            // cast passes null to a builder, which then returns null.
            switch (element.ElementType)
            {
                case LanguageElementType.Method:
                    return BuildMethod(element as IMethodElement);

                case LanguageElementType.Property:
                    return BuildProperty(element as IPropertyElement);

                case LanguageElementType.Event:
                    return BuildEvent(element as IEventElement);

                case LanguageElementType.Variable:
                    return ConvertVariable(element);

                case LanguageElementType.InitializedVariable:
                    return ConvertVariable(element);

                case LanguageElementType.ConstVariable:
                    return ConvertVariable(element);

                case LanguageElementType.EnumElement:
                    return BuildEnumElement(element as IEnumElement);
                
                default:
                    return null;
            }
        }
        /// <summary>
        /// Only field elements are handled; an InitializedVariable element type is checked before
        /// IsConst, so an initialized constant builds as an initialized variable rather than a
        /// Const.
        /// </summary>
        private static LanguageElement ConvertVariable(IElement element)
        {
            if (element == null)
                return null;
            // Elements that are not IFieldElement give null even when their ElementType is a
            // variable kind.
            IFieldElement field = element as IFieldElement;
            if (field != null)
            {
                if (element.ElementType == LanguageElementType.InitializedVariable)
                    return BuildInitializedVariable(field);

                if (field.IsConst)
                    return BuildConst(field);

                return BuildVariable(field);
            }
            return null;
        }
        /// <summary>
        /// Only direct children that are member elements are converted; nested non-member children
        /// are skipped here. The element must not be null, since Children is read unconditionally.
        /// </summary>
        private static LanguageElementCollection BuildMembers(IElement element)
        {
            IElementCollection lites = element.Children;
            int count = lites.Count;
            LanguageElementCollection converted = new LanguageElementCollection();
            for (int i = 0; i < count; i++)
            {
                IElement childElement = lites[i];
                // The IMemberElement test runs before ConvertMember, so a child failing it is
                // never dispatched.
                if ((childElement == null) || !(childElement is IMemberElement))
                    continue;

                LanguageElement converted_element = ConvertMember(childElement);
                if (converted_element != null)
                    converted.Add(converted_element);
            }

            return converted;
        }
        private static void ConvertMemberChildren(LanguageElement node, IMemberElement member)
        {
            // node is not checked for null here; BuildMethod calls this only after creating the
            // method node.
            LanguageElementCollection children = BuildChildren(member);
            node.AddNodes(children);
        }
        /// <summary>
        /// The method is created with a void placeholder return type which SetTypeReference
        /// replaces when the lite element has a type. A constructor flag takes precedence over
        /// everything; a method with no type and neither flag keeps MethodTypeEnum.Unknown.
        /// </summary>
        private static LanguageElement BuildMethod(IMethodElement element)
        {
            if (element == null)
                return null;

            string returnTypeName = STR_Void;
            Method method = new Method(returnTypeName, element.Name);
            // MethodType starts as Unknown and is overwritten by the first matching case below; an
            // element with IsDestructor set and a non-null Type becomes a Destructor, because the
            // destructor test comes first.
            method.MethodType = MethodTypeEnum.Unknown;

            if (element.IsConstructor)
                method.MethodType = MethodTypeEnum.Constructor;
            else
                if (element.IsDestructor)
                    method.MethodType = MethodTypeEnum.Destructor;
                else
                    if (element.Type != null)
                        method.MethodType = MethodTypeEnum.Method;

            // The type reference is set whichever case decided MethodType, so a constructor whose
            // lite element has a Type also gets that type reference.
            SetTypeReference(method, element.Type);

            SetAccessModifiers(method, element);
            // GetParameters, GetTypeParameters and GetAttributes each return an empty collection
            // for null input, so these setters always receive a list.
            SetParameters(method, GetParameters(element.Parameters));
            SetTypeParameters(method, GetTypeParameters(element.TypeParameters));
            SetAttributes(method, GetAttributes(element.Attributes));
            method.IsAsynchronous = element.IsAsynchronous;
            // Children are converted last, after all signature parts are in place.
            ConvertMemberChildren(method, element);

            return method;
        }
        /// <summary>
        /// The property starts with a void placeholder type replaced by the element's type.
        /// Accessor nodes are added only for accessors the lite element has, get before set.
        /// </summary>
        private static LanguageElement BuildProperty(IPropertyElement element)
        {
            if (element == null)
                return null;

            string dataType = STR_Void;
            Property property = new Property(dataType, element.Name);

            SetTypeReference(property, element.Type);

            // Property access flags come from the property element, while accessor flags come from
            // the get and set elements themselves.
            SetAccessModifiers(property, element);

            if (element.GetMethod != null)
            {
                Get get = new Get();
                SetAccessModifiers(get, element.GetMethod);
                property.AddNode(get);
            }

            if (element.SetMethod != null)
            {
                Set set = new Set();
                SetAccessModifiers(set, element.SetMethod);
                property.AddNode(set);
            }

            // The value parameter is removed from the property's parameter list so that only
            // indexer parameters remain; the match is by the exact name "value".
            if (element.Parameters != null)
            {
                // BuildParameters is used rather than GetParameters, so null lite parameters are
                // dropped before the value filter runs.
                LanguageElementCollection parameters = BuildParameters(element.Parameters);
                SetParameters(property, ExcludeValueParameter(parameters));
            }

            return property;
        }
        private static LanguageElement BuildEvent(IEventElement element)
        {
            if (element == null)
                return null;

            // Events get only name, type and access flags; no accessors or parameters are
            // converted.
            Event leEvent = new Event(element.Name);

            SetTypeReference(leEvent, element.Type);

            SetAccessModifiers(leEvent, element);

            return leEvent;
        }
        /// <summary>
        /// The initializer is converted before type and modifiers are set.
        /// </summary>
        private static LanguageElement BuildConst(IFieldElement element)
        {
            if (element == null)
                return null;
            Const constant = new Const(element.Name);
            // A null initializer gives a Const with a null Expression, and the initializer is not
            // added as a detail node, unlike the initialized variable below.
            constant.Expression = ConvertExpression(element.Expression);
            SetTypeReference(constant, element.Type);
            SetAccessModifiers(constant, element);
            return constant;
        }
        /// <summary>
        /// The expression is also added as a detail node when present.
        /// </summary>
        private static LanguageElement BuildInitializedVariable(IFieldElement element)
        {
            if (element == null)
                return null;
            // The empty type name is a placeholder; the real type comes from SetTypeReference.
            InitializedVariable variable = new InitializedVariable(string.Empty, element.Name);
            SetTypeReference(variable, element.Type);
            SetAccessModifiers(variable, element);
            Expression exp = ConvertExpression(element.Expression);
            if (exp != null)
            {
                variable.Expression = exp;
                variable.AddDetailNode(exp);
            }
            return variable;
        }
        private static LanguageElement BuildVariable(IFieldElement element)
        {
            if (element == null)
                return null;
            // A plain variable has no initializer; only name, type and access flags are set.
            Variable variable = new Variable(element.Name);
            SetTypeReference(variable, element.Type);
            SetAccessModifiers(variable, element);
            return variable;
        }
        private static LanguageElement BuildEnumElement(IEnumElement element)
        {
            if (element == null)
                return null;
            // Enum elements carry only their name and access flags in this conversion.
            EnumElement enumelement = new EnumElement(element.Name);
            SetAccessModifiers(enumelement, element);
            return enumelement;
        }
        #endregion
        #region AttributeElements
        /// <summary>
        /// The qualifier goes through the general dispatcher and is kept only if it converts to an
        /// expression.
        /// </summary>
        private static AttributeSection BuildAttribute(IAttributeElement element)
        {
            if (element == null)
                return null;
            Attribute attrib = new Attribute();
            attrib.Name = element.Name;
            attrib.Qualifier = ConvertElement(element.Qualifier) as Expression;
            // Arguments may be null when the lite attribute has no argument collection, because
            // ConvertExpressions returns null in that case.
            attrib.Arguments = ConvertExpressions(element.Arguments);
            AttributeSection section = new AttributeSection();
            section.AddAttribute(attrib);
            return section;
        }
        #endregion
        #region ParamElements
        /// <summary>
        /// The void type is a placeholder replaced by the element's type. Parameters are always
        /// given public visibility.
        /// </summary>
        private static Param BuildParameter(IParameterElement element)
        {
            if (element == null)
                return null;

            string dataType = STR_Void;
            Param parameter = new Param(dataType, element.Name);

            SetTypeReference(parameter, element.Type);

            // Direction and the optional flag are copied before the default value is converted; a
            // parameter with no default gets a null DefaultValueExpression.
            parameter.Direction = element.Direction;
            parameter.IsOptional = element.IsOptional;
            parameter.SetVisibility(MemberVisibility.Public);
            parameter.DefaultValueExpression = ConvertExpression(element.DefaultValue);

            return parameter;
        }
        /// <summary>
        /// Returns null for a null collection, unlike GetParameters which returns an empty one;
        /// parameters that convert to null are skipped.
        /// </summary>
        private static LanguageElementCollection BuildParameters(IParameterElementCollection parameters)
        {
            if (parameters == null)
                return null;

            LanguageElementCollection result = new LanguageElementCollection();
            int count = parameters.Count;
            for (int i = 0; i < count; i++)
            {
                Param leParam = BuildParameter(parameters[i]);
                if (leParam != null)
                    result.Add(leParam);
            }

            return result;
        }
        #endregion
        #region Statements
        /// <summary>
        /// Tests run in the order shown and the first match wins, so an element implementing
        /// several of these interfaces takes the earliest branch; IElseIfStatement is tested before
        /// IIfStatement and ICaseClauseStatement before ICaseStatement, and reordering them changes
        /// which node an element becomes. Returns null when no listed interface matches.
        /// </summary>
        private static LanguageElement ConvertStatement(IElement element)
        {
            if (element is IQueryIdent)
                return ConvertToStatement(element as IQueryIdent);
            // IVariableDeclarationStatement is tested after IQueryIdent, so an element
            // implementing both becomes a QueryIdent.
            if (element is IVariableDeclarationStatement)
                return ConvertToStatement(element as IVariableDeclarationStatement);
            if (element is IArrayNameModifier)
                return ConvertToStatement(element as IArrayNameModifier);
            if (element is IMethodCallStatement)
                return ConvertToStatement(element as IMethodCallStatement);
            if (element is IAddHandlerStatement)
                return ConvertToStatement(element as IAddHandlerStatement);
            if (element is IRemoveHandlerStatement)
                return ConvertToStatement(element as IRemoveHandlerStatement);
            if (element is IUsingStatement)
                return ConvertToStatement(element as IUsingStatement);
            if (element is IFixedStatement)
                return ConvertToStatement(element as IFixedStatement);
            if (element is IWithStatement)
                return ConvertToStatement(element as IWithStatement);
            if (element is ILockStatement)
                return ConvertToStatement(element as ILockStatement);
            if (element is IContinueStatement)
                return ConvertToStatement(element as IContinueStatement);
            if (element is IBreakStatement)
                return ConvertToStatement(element as IBreakStatement);
            if (element is IForEachStatement)
                return ConvertToStatement(element as IForEachStatement);
            if (element is IForStatement)
                return ConvertToStatement(element as IForStatement);
            if (element is IDoStatement)
                return ConvertToStatement(element as IDoStatement);
            if (element is IWhileStatement)
                return ConvertToStatement(element as IWhileStatement);
            if (element is ITryStatement)
                return ConvertToStatement(element as ITryStatement);
            if (element is ICatchStatement)
                return ConvertToStatement(element as ICatchStatement);
            if (element is IFinallyStatement)
                return ConvertToStatement(element as IFinallyStatement);
            if (element is ICaseClauseStatement)
                return ConvertToStatement(element as ICaseClauseStatement);
            if (element is ICaseStatement)
                return ConvertToStatement(element as ICaseStatement);
            if (element is ICaseClausesList)
                return ConvertToStatement(element as ICaseClausesList);
            if (element is ISwitchStatement)
                return ConvertToStatement(element as ISwitchStatement);
            if (element is IElseIfStatement)
                return ConvertToStatement(element as IElseIfStatement);
            if (element is IIfStatement)
                return ConvertToStatement(element as IIfStatement);
            if (element is IElseStatement)
                return ConvertToStatement(element as IElseStatement);
            if (element is IReturnStatement)
                return ConvertToStatement(element as IReturnStatement);
            if (element is IYieldReturnStatement)
                return ConvertToStatement(element as IYieldReturnStatement);
            if (element is IYieldBreakStatement)
                return ConvertToStatement(element as IYieldBreakStatement);
            if (element is IThrowStatement)
                return ConvertToStatement(element as IThrowStatement);
            // Assignment statements are tested late, after all block statements.
            if (element is IAssignmentStatement)
                return ConvertToStatement(element as IAssignmentStatement);
            if (element is IUncheckedStatement)
                return ConvertToStatement(element as IUncheckedStatement);
            if (element is ICheckedStatement)
                return ConvertToStatement(element as ICheckedStatement);
            return null;

        }
        #endregion
        #region LocationHelpers
        /// <summary>
        /// Uses the lite element's first name range as the name range.
        /// </summary>
        public static void ConvertLocation(LanguageElement languageElement, IElement liteElement)
        {
            if (languageElement == null || liteElement == null)
                return;
            // FirstNameRange is read from the lite element and passed to the three-argument
            // overload.
            ConvertLocation(languageElement, liteElement, liteElement.FirstNameRange);
        }
        /// <summary>
        /// The name range is always stored; the whole-element range falls back to the name range
        /// when the lite element reports an empty first range, so every converted node gets a
        /// non-empty range whenever it has a name.
        /// </summary>
        public static void ConvertLocation(LanguageElement languageElement, IElement liteElement, SourceRange nameRange)
        {
            if (languageElement == null || liteElement == null)
                return;
            languageElement.NameRange = nameRange;
            TextRange textRange = liteElement.FirstRange;
            if (textRange.IsEmpty)
                textRange = nameRange;
            languageElement.SetRange(textRange);
        }
        /// <summary>
        /// Marks whether the lite element is a synthesized node.
        /// </summary>
        private static void ConvertFakeFlag(LanguageElement languageElement, IElement liteElement)
        {
            if (languageElement == null || liteElement == null)
                return;
            // IsFakeNode is copied as-is, separately from location, so converters that do not call
            // this leave the flag at its default.
            languageElement.SetFakeFlag(liteElement.IsFakeNode);
        }
        #endregion
        #region Statements
        /// <summary>
        /// Nothing changes when the declaration has no qualifier.
        /// </summary>
        private static void ConvertNameQualifier(AccessSpecifiedElement element, IVariableDeclarationStatement variable)
        {
            if (element == null || variable == null)
                return;

            if (variable.NameQualifier == null)
                return;

            // Unlike the reference-expression overload, there is no comparison of the qualifier
            // with a source here.
            Expression nameQualifier = ConvertExpression(variable.NameQualifier);
            element.NameQualifier = nameQualifier;
        }
        /// <summary>
        /// Only array name modifiers among the converted modifiers are attached; others are
        /// ignored.
        /// </summary>
        private static void ConvertModifiers(BaseVariable variable, IVariableDeclarationStatement liteStatement)
        {
            LanguageElementCollection modifiers = ConvertElementList(liteStatement.Modifiers);
            // ConvertElementList never returns null, so the Count test is what ends the method
            // early when there are no modifiers.
            if (modifiers == null || modifiers.Count <= 0)
                return;

            foreach (LanguageElement element in modifiers)
            {
                // A declaration with one array modifier holding two sizes gets one modifier of
                // rank 2 attached.
                ArrayNameModifier modifier = element as ArrayNameModifier;
                if (modifier != null)
                    variable.AddArrayNameModifier(modifier);
            }
        }

        /// <summary>
        /// The implicit and returned-value flags are copied before modifiers are attached.
        /// </summary>
        private static void ConvertLocalDeclarationFlags(BaseVariable variable, IVariableDeclarationStatement liteStatement)
        {
            variable.IsImplicit = liteStatement.IsImplicit;
            variable.IsReturnedValue = liteStatement.IsReturnedValue;
            ConvertModifiers(variable, liteStatement);
        }

        /// <summary>
        /// The most specific kind wins: implicit, then const, then initialized, then plain. An
        /// implicit variable takes no type name, and a missing type reference yields an empty type
        /// name.
        /// </summary>
        private static Variable GetNewVariable(IVariableDeclarationStatement liteVariable, Expression initializerExpression, TypeReferenceExpression typeReference, string variableName)
        {
            // dataTypeName is taken from the converted type's Name, whatever that reference holds.
            string dataTypeName = typeReference != null ? typeReference.Name : string.Empty;
            // The IImplicitVariable test is made on the lite element by interface and takes
            // precedence over IsConst.
            if (liteVariable is IImplicitVariable)
                return new ImplicitVariable(variableName, initializerExpression);
            if (liteVariable.IsConst)
                return new Const(dataTypeName, variableName, initializerExpression);
            // With no initializer the node is a plain Variable, so x = 1 becomes an
            // InitializedVariable and a bare x a Variable.
            if (initializerExpression == null)
                return new Variable(dataTypeName, variableName);
            else
                return new InitializedVariable(dataTypeName, variableName, initializerExpression);
        }
        /// <summary>
        /// Chains the declared variables of a multi-declarator initializer list, for example "a =
        /// 1, b = 2, c = 3": b gets previous a and next c. Non-variable entries are skipped without
        /// breaking the chain, and lists of zero or one entry are left untouched.
        /// </summary>
        private static void SetPreviousNextVariables(LanguageElementCollection initializers)
        {
            if (initializers.Count > 1)
            {
                Variable lastVariable = null;

                foreach (LanguageElement element in initializers)
                {
                    Variable variable = element as Variable;
                    if (variable != null)
                    {
                        if (lastVariable != null)
                        {
                            variable.SetPreviousVariable(lastVariable);
                            lastVariable.SetNextVariable(variable);
                        }
                        // lastVariable advances only on Variable entries, so for a, a non-variable
                        // entry, then b, b links back to a directly.
                        lastVariable = variable;
                    }
                }
            }
        }
        /// <summary>
        /// Expression children become statement nodes through Statement.FromExpression so that a
        /// bare expression in a block still appears as a statement; all other children go through
        /// the general ConvertElement dispatch. Children that convert to null are dropped.
        /// </summary>
        private static void AddElementNodes(LanguageElement languageElement, IEnumerable<IElement> elements)
        {
            if (languageElement == null || elements == null)
                return;
            foreach (IElement child in elements)
            {
                IExpression expression = child as IExpression;
                LanguageElement converted = null;
                // The IExpression test runs before ConvertElement, so expression children never
                // reach the namespace, type or member converters.
                if (expression != null)
                {
                    Expression leExpression = ConvertExpression(expression);
                    converted = Statement.FromExpression(leExpression);
                }
                else
                    converted = ConvertElement(child);
                if (converted != null)
                    languageElement.AddNode(converted);
            }
        }
        /// <summary>
        /// The enclosing loop is looked for as Do, then ForEach, then While, and the first found
        /// decides the kind even if another loop type is nearer; a ForEach parent maps to
        /// ContinueKind.For. With no such parent the kind stays None.
        /// </summary>
        private static ContinueKind GetContinueKind(IContinueStatement liteContinueStatement)
        {
            ContinueKind result = ContinueKind.None;
            // A continue inside a While nested in a Do gives ContinueKind.Do, because Do is looked
            // up first.
            IElement loop = liteContinueStatement.GetParent(LanguageElementType.DoStatement);
            if (loop != null)
                result = ContinueKind.Do;
            else
            {
                loop = liteContinueStatement.GetParent(LanguageElementType.ForEachStatement);
                if (loop != null)
                    result = ContinueKind.For;
                else
                {
                    loop = liteContinueStatement.GetParent(LanguageElementType.WhileStatement);
                    if (loop != null)
                        result = ContinueKind.While;
                }
            }
            return result;
        }
        /// <summary>
        /// The type is cast directly, so a type element that converts to something other than a
        /// type reference throws. A missing type gives an empty type name.
        /// </summary>
        private static QueryIdent ConvertToStatement(IQueryIdent liteIdent)
        {
            if (liteIdent == null)
                return null;
            
            TypeReferenceExpression type = null;
            // The type is converted through the general dispatcher only when present.
            if (liteIdent.Type != null)
                type = (TypeReferenceExpression)ConvertElement(liteIdent.Type);
            Expression expression = null;
            if (liteIdent.Expression != null)
                expression = ConvertExpression(liteIdent.Expression);
            // For a query identifier typed as int and named x, the type name int and the name x
            // are passed with the converted expression.
            string typeName = type != null ? type.Name : string.Empty;
            QueryIdent result = new QueryIdent(typeName, liteIdent.Name, expression);

            ConvertLocation(result, liteIdent);
            ConvertFakeFlag(result, liteIdent);

            ConvertNameQualifier(result, liteIdent);
            // ConvertLocalDeclarationFlags accepts only a BaseVariable and an
            // IVariableDeclarationStatement, so a query identifier gets the same flags and
            // modifiers as a local variable declaration.
            ConvertLocalDeclarationFlags(result, liteIdent);

            return result;
        }
        
        /// <summary>
        /// The type is cast directly to a type reference, so a non-type result throws. The node
        /// kind is chosen by GetNewVariable.
        /// </summary>
        private static Variable ConvertToStatement(IVariableDeclarationStatement liteVariable)
        {
            if (liteVariable == null)
                return null;

            TypeReferenceExpression type = (TypeReferenceExpression)ConvertExpression(liteVariable.Type);
            Expression expression = ConvertExpression(liteVariable.Expression);
            Variable result = GetNewVariable(liteVariable, expression, type, liteVariable.Name);

            // SetTypeReference builds a fresh reference from the converted type and attaches that
            // one, not the object passed in.
            SetTypeReference(result, type);

            // IsTypeDef and IsObjectCreationInit are copied for every kind GetNewVariable may
            // return.
            result.IsTypeDef = liteVariable.IsTypeDef;
            result.IsObjectCreationInit = liteVariable.IsObjectCreationInit;

            ConvertLocation(result, liteVariable);
            ConvertFakeFlag(result, liteVariable);

            ConvertNameQualifier(result, liteVariable);
            ConvertLocalDeclarationFlags(result, liteVariable);

            return result;
        }

        /// <summary>
        /// Arguments are added one by one; a null argument collection leaves the call without
        /// arguments.
        /// </summary>
        private static MethodCall ConvertToStatement(IMethodCallStatement liteMethodCallStatement)
        {
            if (liteMethodCallStatement == null)
                return null;

            Expression source = ConvertExpression(liteMethodCallStatement.Source);
            MethodCall methodCall = new MethodCall(source);

            ConvertLocation(methodCall, liteMethodCallStatement);
            ConvertFakeFlag(methodCall, liteMethodCallStatement);

            ExpressionCollection arguments = ConvertExpressions(liteMethodCallStatement.Arguments);
            if (arguments != null)
            {
                // Arguments are added one at a time, in order, so a call with arguments a and b
                // gets two.
                for (int i = 0; i < arguments.Count; i++)
                    methodCall.AddArgument(arguments[i]);
            }
            return methodCall;
        }

        private static AddHandler ConvertToStatement(IAddHandlerStatement liteAddHandler)
        {
            if (liteAddHandler == null)
                return null;

            Expression source = ConvertExpression(liteAddHandler.Expression);
            Expression address = ConvertExpression(liteAddHandler.AddressExpression);
            // The event expression and the handler address are converted separately and passed in
            // that order.
            AddHandler addHandler = new AddHandler(source, address);

            ConvertLocation(addHandler, liteAddHandler);
            ConvertFakeFlag(addHandler, liteAddHandler);

            return addHandler;
        }

        private static RemoveHandler ConvertToStatement(IRemoveHandlerStatement liteRemoveHandler)
        {
            if (liteRemoveHandler == null)
                return null;

            Expression source = ConvertExpression(liteRemoveHandler.Expression);
            Expression address = ConvertExpression(liteRemoveHandler.AddressExpression);
            // The remove-handler node takes its operands in the same order as the add-handler
            // node.
            RemoveHandler removeHandler = new RemoveHandler(source, address);

            ConvertLocation(removeHandler, liteRemoveHandler);
            ConvertFakeFlag(removeHandler, liteRemoveHandler);

            return removeHandler;
        }

        /// <summary>
        /// Variables are linked after being added to the statement, then the block body is
        /// converted.
        /// </summary>
        private static UsingStatement ConvertToStatement(IUsingStatement liteUsingStatement)
        {
            if (liteUsingStatement == null)
                return null;
            
            UsingStatement result = new UsingStatement();
            LanguageElementCollection initializers = ConvertElementList(liteUsingStatement.Initializers);
            result.AddInitializers(initializers);
            SetPreviousNextVariables(initializers);

            ConvertLocation(result, liteUsingStatement);
            ConvertFakeFlag(result, liteUsingStatement);

            // GetBlockChildren supplies the body; AddElementNodes turns each child into a node,
            // wrapping bare expressions as statements.
            AddElementNodes(result, liteUsingStatement.GetBlockChildren());

            return result;
        }
        /// <summary>
        /// Initializers are linked into a chain just as in the using statement.
        /// </summary>
        private static Fixed ConvertToStatement(IFixedStatement liteFixedStatement)
        {
            if (liteFixedStatement == null)
                return null;

            LanguageElementCollection initializers = ConvertElementList(liteFixedStatement.Initializers);
            // Initializers are passed to the constructor here, while the using statement adds them
            // after construction.
            Fixed fixedStatement = new Fixed(initializers);
            SetPreviousNextVariables(initializers);

            ConvertLocation(fixedStatement, liteFixedStatement);
            ConvertFakeFlag(fixedStatement, liteFixedStatement);

            AddElementNodes(fixedStatement, liteFixedStatement.GetBlockChildren());

            return fixedStatement;
        }
        private static With ConvertToStatement(IWithStatement liteWithStatement)
        {
            if (liteWithStatement == null)
                return null;

            Expression source = ConvertExpression(liteWithStatement.Expression);
            With result = new With();
            result.Expression = source;

            ConvertLocation(result, liteWithStatement);
            ConvertFakeFlag(result, liteWithStatement);

            // The block children are the with body, converted after the expression and location
            // are set.
            AddElementNodes(result, liteWithStatement.GetBlockChildren());
            
            return result;
        }
        private static Lock ConvertToStatement(ILockStatement liteLockStatement)
        {
            if (liteLockStatement == null)
                return null;

            Expression source = ConvertExpression(liteLockStatement.Expression);
            Lock result = new Lock(source);

            ConvertLocation(result, liteLockStatement);
            ConvertFakeFlag(result, liteLockStatement);

            // The lock body comes from the block children, added after location is set.
            AddElementNodes(result, liteLockStatement.GetBlockChildren());
            
            return result;
        }
        private static Continue ConvertToStatement(IContinueStatement liteContinueStatement)
        {
            if (liteContinueStatement == null)
                return null;

            ContinueKind continueKind = GetContinueKind(liteContinueStatement);
            // A VBContinue is created for every continue, with the kind taken from the enclosing
            // loop.
            VBContinue result = new VBContinue(continueKind);

            ConvertLocation(result, liteContinueStatement);
            ConvertFakeFlag(result, liteContinueStatement);

            return result;
        }
        /// <summary>
        /// The rank is the number of size initializers, or 1 when there is no initializer
        /// collection; for example two size expressions give rank 2. The sizes are copied into a
        /// new collection before being passed on.
        /// </summary>
        private static ArrayNameModifier ConvertToStatement(IArrayNameModifier liteArrayNameModifier)
        {
            if (liteArrayNameModifier == null)
                return null;

            ExpressionCollection initializers = ConvertExpressions(liteArrayNameModifier.SizeInitializers);
            // A modifier with three size initializers gets rank 3; an empty, non-null list gives
            // rank 0.
            int rank = initializers == null ? 1 : initializers.Count;
            ExpressionCollection rankSizeInitializers = new ExpressionCollection();
            rankSizeInitializers.AddRange(initializers);
            ArrayNameModifier result = new ArrayNameModifier(rank, rankSizeInitializers);

            ConvertLocation(result, liteArrayNameModifier);
            ConvertFakeFlag(result, liteArrayNameModifier);

            return result;
        }
        private static Break ConvertToStatement(IBreakStatement liteBreakStatement)
        {
            if (liteBreakStatement == null)
                return null;

            Break result = new Break();

            ConvertLocation(result, liteBreakStatement);
            ConvertFakeFlag(result, liteBreakStatement);

            return result;
        }
        /// <summary>
        /// The loop variable is cast directly, so a non-variable result throws.
        /// </summary>
        private static ForEach ConvertToStatement(IForEachStatement liteForeachStatement)
        {
            if (liteForeachStatement == null)
                return null;
            
            BaseVariable loopVariable = (BaseVariable)ConvertElement(liteForeachStatement.LoopVariable);
            Expression init = ConvertExpression(liteForeachStatement.Expression);
            // The collection expression and the next expression are converted independently.
            Expression loopExp = ConvertExpression(liteForeachStatement.NextExpression);
            ForEach result = new ForEach(loopVariable, init, loopExp);

            ConvertLocation(result, liteForeachStatement);
            ConvertFakeFlag(result, liteForeachStatement);

            AddElementNodes(result, liteForeachStatement.GetBlockChildren());
            
            return result;
        }
        private static For ConvertToStatement(IForStatement liteForStatement)
        {
            if (liteForStatement == null)
                return null;
            
            // A loop with a To expression becomes the VB form of For; otherwise the C-style form
            // is used. Both kinds receive all the parts below, unused ones being null or empty.
            For result = liteForStatement.ToExpression == null ? new For() : new VBFor();
            // For a loop written as i = 0; i < n; i++, the initializer i = 0, the condition i < n
            // and the incrementor i++ are filled in.
            LanguageElementCollection initializers = ConvertElementList(liteForStatement.Initializers);
            result.AddInitializers(initializers);
            Expression condition = ConvertExpression(liteForStatement.Condition);
            result.Condition = condition;
            Expression to = ConvertExpression(liteForStatement.ToExpression);
            result.ToExpression = to;
            Expression step = ConvertExpression(liteForStatement.StepExpression);
            result.StepExpression = step;
            LanguageElementCollection nextExpressions = ConvertElementList(liteForStatement.NextExpressions);
            result.AddNextExpressions(nextExpressions);
            LanguageElementCollection loopExpressions = ConvertElementList(liteForStatement.Incrementors);
            result.AddIncrementors(loopExpressions);

            ConvertLocation(result, liteForStatement);
            ConvertFakeFlag(result, liteForStatement);

            AddElementNodes(result, liteForStatement.GetBlockChildren());
            
            return result;
        }
        private static Do ConvertToStatement(IDoStatement liteDoStatement)
        {
            if (liteDoStatement == null)
                return null;
            
            Expression condition = ConvertExpression(liteDoStatement.Condition);
            // The loop condition goes to the constructor, and a Do without a condition gets null.
            Do result = new Do(condition);

            ConvertLocation(result, liteDoStatement);
            ConvertFakeFlag(result, liteDoStatement);

            AddElementNodes(result, liteDoStatement.GetBlockChildren());
            
            return result;
        }
        private static While ConvertToStatement(IWhileStatement liteWhileStatement)
        {
            if (liteWhileStatement == null)
                return null;

            Expression condition = ConvertExpression(liteWhileStatement.Condition);
            While result = new While();
            // The condition is assigned after construction, and the body follows from the block
            // children.
            result.Condition = condition;

            ConvertLocation(result, liteWhileStatement);
            ConvertFakeFlag(result, liteWhileStatement);

            AddElementNodes(result, liteWhileStatement.GetBlockChildren());
            
            return result;
        }
        private static Try ConvertToStatement(ITryStatement liteTryStatement)
        {
            if (liteTryStatement == null)
                return null;
            
            // Only location, fake flag and block children are converted for a try.
            Try result = new Try();

            ConvertLocation(result, liteTryStatement);
            ConvertFakeFlag(result, liteTryStatement);

            AddElementNodes(result, liteTryStatement.GetBlockChildren());
            return result;
        }
        /// <summary>
        /// The exception variable is also added as a detail node.
        /// </summary>
        private static Catch ConvertToStatement(ICatchStatement liteCatchStatement)
        {
            if (liteCatchStatement == null)
                return null;

            // ExceptionVariable and Condition go through ConvertElement, and the variable is added
            // as a detail node even when it is null.
            var exceptionVar = ConvertElement(liteCatchStatement.ExceptionVariable);
            var condition = ConvertElement(liteCatchStatement.Condition);
            Catch result = new Catch(exceptionVar, condition);
            result.AddDetailNode(exceptionVar);

            ConvertLocation(result, liteCatchStatement);
            ConvertFakeFlag(result, liteCatchStatement);

            AddElementNodes(result, liteCatchStatement.GetBlockChildren());
            
            return result;
        }
        private static Finally ConvertToStatement(IFinallyStatement liteFinallyStatement)
        {
            if (liteFinallyStatement == null)
                return null;

            // A finally block gets only location, fake flag and its block children.
            Finally result = new Finally();

            ConvertLocation(result, liteFinallyStatement);
            ConvertFakeFlag(result, liteFinallyStatement);

            AddElementNodes(result, liteFinallyStatement.GetBlockChildren());
            
            return result;
        }
        private static CaseClausesList ConvertToStatement(ICaseClausesList liteCaseClausesList)
        {
            if (liteCaseClausesList == null)
                return null;

            // Clauses are converted through ConvertElement, which routes each one to the
            // case-clause converter by way of ConvertStatement.
            LanguageElementCollection clauses = ConvertElementList(liteCaseClausesList.Clauses);
            CaseClausesList result = new CaseClausesList(clauses);

            ConvertLocation(result, liteCaseClausesList);
            ConvertFakeFlag(result, liteCaseClausesList);

            return result;
        }
        private static CaseClause ConvertToStatement(ICaseClauseStatement liteCaseClauseStatement)
        {
            if (liteCaseClauseStatement == null)
                return null;

            // A clause with no end expression gets a null end value.
            Expression startValue = ConvertExpression(liteCaseClauseStatement.StartExpression);
            Expression endValue = ConvertExpression(liteCaseClauseStatement.EndExpression);
            CaseClause result = new CaseClause(startValue, endValue);

            ConvertLocation(result, liteCaseClauseStatement);
            ConvertFakeFlag(result, liteCaseClauseStatement);

            return result;
        }
        /// <summary>
        /// The clauses list is cast directly, so a result of another type throws.
        /// </summary>
        private static Case ConvertToStatement(ICaseStatement liteCaseStatement)
        {
            if (liteCaseStatement == null)
                return null;

            Expression expression = ConvertExpression(liteCaseStatement.Expression);
            CaseClausesList clauses = (CaseClausesList)ConvertElement(liteCaseStatement.CaseClauses);
            Case result = new Case();
            result.Expression = expression;
            result.AddCaseClauses(clauses);
            result.IsDefault = liteCaseStatement.IsDefault;

            ConvertLocation(result, liteCaseStatement);
            ConvertFakeFlag(result, liteCaseStatement);

            AddElementNodes(result, liteCaseStatement.GetBlockChildren());
            
            return result;
        }
        /// <summary>
        /// Case statements are converted as a list; no block children are added.
        /// </summary>
        private static Switch ConvertToStatement(ISwitchStatement liteSwitchStatement)
        {
            if (liteSwitchStatement == null)
                return null;

            Expression expression = ConvertExpression(liteSwitchStatement.Expression);
            Switch result = new Switch();
            result.Expression = expression;
            // Each case statement is converted through ConvertElement, which reaches the
            // case-statement converter by way of ConvertStatement.
            LanguageElementCollection caseStatements = ConvertElementList(liteSwitchStatement.CaseStatements);
            result.AddCaseStatements(caseStatements);

            ConvertLocation(result, liteSwitchStatement);
            ConvertFakeFlag(result, liteSwitchStatement);

            return result;
        }
        private static ElseIf ConvertToStatement(IElseIfStatement liteElseIfStatement)
        {
            if (liteElseIfStatement == null)
                return null;

            // The else-if condition is set through Expression after construction.
            Expression expression = ConvertExpression(liteElseIfStatement.Condition);
            ElseIf result = new ElseIf();
            result.Expression = expression;

            ConvertLocation(result, liteElseIfStatement);
            ConvertFakeFlag(result, liteElseIfStatement);

            AddElementNodes(result, liteElseIfStatement.GetBlockChildren());
            
            return result;
        }
        private static If ConvertToStatement(IIfStatement liteIfStatement)
        {
            if (liteIfStatement == null)
                return null;

            // The if condition is set the same way; else branches arrive as separate statements
            // through the dispatcher.
            Expression expression = ConvertExpression(liteIfStatement.Condition);
            If result = new If();
            result.Expression = expression;

            ConvertLocation(result, liteIfStatement);
            ConvertFakeFlag(result, liteIfStatement);

            AddElementNodes(result, liteIfStatement.GetBlockChildren());
            
            return result;
        }
        private static Else ConvertToStatement(IElseStatement liteElseStatement)
        {
            if (liteElseStatement == null)
                return null;
            
            Else result = new Else();

            ConvertLocation(result, liteElseStatement);
            ConvertFakeFlag(result, liteElseStatement);

            // An else has no condition, only location, fake flag and block children.
            AddElementNodes(result, liteElseStatement.GetBlockChildren());

            return result;
        }
        private static Return ConvertToStatement(IReturnStatement liteReturnStatement)
        {
            if (liteReturnStatement == null)
                return null;

            // A bare return gets a null expression.
            Expression expression = ConvertExpression(liteReturnStatement.Expression);
            Return result = new Return(expression);

            ConvertLocation(result, liteReturnStatement);
            ConvertFakeFlag(result, liteReturnStatement);

            return result;
        }
        private static YieldReturn ConvertToStatement(IYieldReturnStatement liteYieldStatement)
        {
            if (liteYieldStatement == null)
                return null;

            Expression expression = ConvertExpression(liteYieldStatement.Expression);
            // The yielded value is set after construction.
            YieldReturn result = new YieldReturn();
            result.Expression = expression;

            ConvertLocation(result, liteYieldStatement);
            ConvertFakeFlag(result, liteYieldStatement);

            return result;
        }
        private static YieldBreak ConvertToStatement(IYieldBreakStatement liteYieldStatement)
        {
            if (liteYieldStatement == null)
                return null;

            // A yield break carries only location and fake flag.
            YieldBreak result = new YieldBreak();

            ConvertLocation(result, liteYieldStatement);
            ConvertFakeFlag(result, liteYieldStatement);

            return result;
        }
        private static Throw ConvertToStatement(IThrowStatement liteThrowStatement)
        {
            if (liteThrowStatement == null)
                return null;

            // A rethrow with no operand gets a null expression.
            Expression expression = ConvertExpression(liteThrowStatement.Expression);
            Throw result = new Throw();
            result.Expression = expression;

            ConvertLocation(result, liteThrowStatement);
            ConvertFakeFlag(result, liteThrowStatement);

            return result;
        }
        private static Assignment ConvertToStatement(IAssignmentStatement liteAssignmentStatement)
        {
            if (liteAssignmentStatement == null)
                return null;

            Expression leftSide = ConvertExpression(liteAssignmentStatement.LeftSide);
            // The right side is read from Expression rather than RightSide, and the operator is
            // assigned last.
            Expression rightSide = ConvertExpression(liteAssignmentStatement.Expression);

            Assignment result = new Assignment();
            result.SetLeftSide(leftSide);
            result.SetExpression(rightSide);
            result.AssignmentOperator = liteAssignmentStatement.AssignmentOperator;

            ConvertLocation(result, liteAssignmentStatement);
            ConvertFakeFlag(result, liteAssignmentStatement);

            return result;
        }
        private static Checked ConvertToStatement(ICheckedStatement liteCheckedStatement)
        {
            if (liteCheckedStatement == null)
                return null;

            Checked result = new Checked();

            ConvertLocation(result, liteCheckedStatement);
            ConvertFakeFlag(result, liteCheckedStatement);

            // Only the children of the first child are converted, so the statement's body is
            // expected to sit one level below it; with no children at all the whole statement
            // converts to null rather than to an empty Checked node.
            List<IElement> childStatements = new List<IElement>(liteCheckedStatement.AllChildren);
            if (childStatements.Count <= 0)
                return null;

            AddElementNodes(result, childStatements[0].AllChildren);

            return result;
        }
        private static Unchecked ConvertToStatement(IUncheckedStatement liteUncheckedStatement)
        {
            if (liteUncheckedStatement == null)
                return null;

            Unchecked result = new Unchecked();

            ConvertLocation(result, liteUncheckedStatement);
            ConvertFakeFlag(result, liteUncheckedStatement);

            // Unlike the checked form, all direct children are converted here and an empty
            // statement still yields a node.
            AddElementNodes(result, liteUncheckedStatement.AllChildren);

            return result;
        }
        #endregion
        #region TypeElements
        /// <summary>
        /// Only class, module, interface, enumeration and struct kinds are types; anything else
        /// gives null.
        /// </summary>
        private static LanguageElement ConvertType(IElement element)
        {
            if (element == null)
                return null;
            switch (element.ElementType)
            {
                case LanguageElementType.ClassElement:
                    return BuildClass(element as IClassElement);
                
                case LanguageElementType.ModuleElement:
                    return BuildModule(element as IModuleElement);

                case LanguageElementType.InterfaceElement:
                    return BuildInterface(element as IInterfaceElement);
                
                case LanguageElementType.EnumerationElement:
                    return BuildEnumeration(element as IEnumerationElement);
            
                case LanguageElementType.StructElement:
                    return BuildStruct(element as IStructElement);
            }
            return null;
        }
        private static void ConvertTypeElements(TypeDeclaration typeDecl, ITypeElement element)
        {
            ConvertTypeElements(typeDecl, element, true);
        }
        /// <summary>
        /// Modules pass false because they take no base types; all other type kinds set base types
        /// first, then access modifiers, type parameters, location and members.
        /// </summary>
        private static void ConvertTypeElements(TypeDeclaration typeDecl, ITypeElement element, bool setBaseTypes)
        {
            if (setBaseTypes)
                SetBaseTypes(typeDecl, element);
            SetAccessModifiers(typeDecl, element);
            SetTypeParameters(typeDecl, GetTypeParameters(element.TypeParameters));
            // Type declarations get no fake flag from this path, only ranges from ConvertLocation.
            ConvertLocation(typeDecl, element);
            ConvertTypeMembers(typeDecl, element);
        }
        /// <summary>
        /// Adds member children only when a declaration was given.
        /// </summary>
        private static void ConvertTypeMembers(TypeDeclaration typeDeclaration, ITypeElement typeElement)
        {
            // BuildMembers reads Children without a null check, so typeElement must not be null
            // even though typeDeclaration is checked.
            var childMembers = BuildMembers(typeElement);
            if (typeDeclaration != null && (childMembers != null))
                typeDeclaration.AddNodes(childMembers);
        }
        /// <summary>
        /// BuildClass, BuildInterface, BuildEnumeration and BuildStruct differ only in the node
        /// class they create.
        /// </summary>
        private static LanguageElement BuildClass(IClassElement element)
        {
            if (element == null)
                return null;
            Class cl = new Class(element.Name);
            ConvertTypeElements(cl, element);
            return cl;
        }
        /// <summary>
        /// Base types are not set for modules.
        /// </summary>
        private static LanguageElement BuildModule(IModuleElement element)
        {
            if (element == null)
                return null;
            Module module = new Module(element.Name);
            ConvertTypeElements(module, element, false);
            return module;
        }
        private static LanguageElement BuildInterface(IInterfaceElement element)
        {
            if (element == null)
                return null;
            Interface inter = new Interface(element.Name);
            ConvertTypeElements(inter, element);
            return inter;
        }
        private static LanguageElement BuildEnumeration(IEnumerationElement element)
        {
            if (element == null)
                return null;
            Enumeration enumeration = new Enumeration(element.Name);
            ConvertTypeElements(enumeration, element);
            return enumeration;
        }
        private static LanguageElement BuildStruct(IStructElement element)
        {
            if (element == null)
                return null;
            Struct structure = new Struct(element.Name);
            ConvertTypeElements(structure, element);
            return structure;
        }
        #endregion
    }
}
