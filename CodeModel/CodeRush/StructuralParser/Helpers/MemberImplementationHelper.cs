/*
 * Builds a syntax-tree member that implements an interface member or overrides an abstract or
 * virtual one, and can fill a member's bodies with a given statement. ImplementMember starts from
 * a clone of the source when it is a LanguageElement, or else from a new Method, Property or Event
 * carrying the source's name, type, visibility and parameters. It then sets override or
 * implementation modifiers on that member. A virtual member gets bodies that forward to base. An
 * interface member gets an implements clause that names the parent interface, with any generic
 * modifier rendered to code. AddThrowStatementNode is a separate entry point that puts a supplied
 * statement into a method body or into property or event accessors.
 */
using System;
using DevExpress.CodeRush.Core;
using System.ComponentModel.Design;

namespace DevExpress.CodeRush.StructuralParser.Helpers {
	internal class MemberImplementationHelper {

		#region const
		private const string STR_Value = "value";
		#endregion

		#region methods.static.private

		#region CreateNewParameters
		/// <summary>
		/// Makes a new Param for each parameter, with its name and a type reference built from its
		/// type. A parameter with no name or no usable type reference is dropped, so the result can
		/// be shorter than the input. Null input returns null rather than an empty collection.
		/// </summary>
		private static LanguageElementCollection CreateNewParameters(IParameterElementCollection parameters) {
			if (parameters == null)
				return null;
			LanguageElementCollection result = new LanguageElementCollection();
			foreach (IParameterElement parameter in parameters) {
				string name = parameter.Name;
				TypeReferenceExpression parameterTypeReference = SourceModelUtils.CreateTypeReferenceExpression(parameter.Type);
				if (string.IsNullOrEmpty(name) || parameterTypeReference == null)
					continue;
				Param param = new Param(name);
				param.MemberTypeReference = parameterTypeReference;
				result.Add(param);
			}
			return result;
		}
		#endregion

		#region GetClonedMemberOrCreateNew
		/// <summary>
		/// A parsed element is cloned when one is given. Otherwise a new Method, Property or Event
		/// is made from the element data, and any other element type returns null. A method is
		/// marked to generate a code block on both paths.
		/// </summary>
		private static Member GetClonedMemberOrCreateNew(IMemberElement memberToImplement, Member memberElement) {
			if (memberToImplement == null)
				return null;
			Member result;
			if (memberElement == null) {
				switch (memberToImplement.ElementType) {
					case LanguageElementType.Method:
						IMethodElement methodToImplement = memberToImplement as IMethodElement;
						Method method = new Method();
						result = method;
						method.MethodType = methodToImplement.MethodType;
						method.GenerateCodeBlock = true;
						LanguageElementCollection methodParameters = CreateNewParameters(methodToImplement.Parameters);
						if (methodParameters != null && methodParameters.Count > 0)
							method.AddParameters(methodParameters);
						break;
					case LanguageElementType.Property:
						IPropertyElement propertyToImplement = memberToImplement as IPropertyElement;
						result = new Property();
						if (propertyToImplement.GetMethod != null)
							result.AddNode(new Get());
						if (propertyToImplement.SetMethod != null)
							result.AddNode(new Set());
						// When the source reports neither accessor, IsReadOnly decides: a
						// read-only property gets only Get, and any other property gets both Get
						// and Set.
						if (result.NodeCount == 0) {
							if (propertyToImplement.IsReadOnly)
								result.AddNode(new Get());
							else {
								result.AddNode(new Get());
								result.AddNode(new Set());
							}
						}
						if (propertyToImplement.IsIndexed) {
							LanguageElementCollection propertyParameters = CreateNewParameters(propertyToImplement.Parameters);
							if (propertyParameters != null && propertyParameters.Count > 0)
								(result as Property).AddParameters(propertyParameters);
						}
						break;
					case LanguageElementType.Event:
						result = new Event();
						break;
					default:
						return null;
				}
				result.Name = memberToImplement.Name;
				// The type is copied only for members that expose IHasType; other members keep no
				// type reference.
				if (memberToImplement is IHasType)
					result.MemberTypeReference = SourceModelUtils.CreateTypeReferenceExpression((memberToImplement as IHasType).Type);
				result.Visibility = memberToImplement.Visibility;
			}
			else {
				result = memberElement.Clone() as Member;
				if (result is Method)
					(result as Method).GenerateCodeBlock = true;
			}
			return result;
		}
		#endregion
		#region ClearNodes
		private static void ClearNodes(LanguageElement element) {
			if (element != null)
				element.Nodes.Clear();
		}
		#endregion

		#region BuildBaseMethodCallReference
		/// <summary>
		/// needReturn chooses an expression form, which can sit inside a Return, over a statement
		/// form. Both call base.Name and pass each parameter by name in parameter order, so Foo(a,
		/// b) becomes base.Foo(a, b).
		/// </summary>
		private static LanguageElement BuildBaseMethodCallReference(Method method, bool needReturn) {
			BaseReferenceExpression baseReference = new BaseReferenceExpression();
			LanguageElement result;
			if (needReturn)
				result = new MethodCallExpression(new MethodReferenceExpression(baseReference, method.Name, SourceRange.Empty));
			else {
				result = new MethodCall();
				(result as MethodCall).Qualifier = new MethodReferenceExpression(baseReference, method.Name, SourceRange.Empty);
			}
			result.Name = method.Name;
			foreach (LanguageElement parameter in method.Parameters) {
				if (result is MethodCallExpression)
					(result as MethodCallExpression).AddArgument(new SnippetExpression(parameter.Name));
				else if (result is MethodCall)
					(result as MethodCall).AddArgument(new SnippetExpression(parameter.Name));
			}
			return result;
		}
		#endregion
		#region BuildAssignmentToBaseElementReference
		/// <summary>
		/// Builds a setter body: base[p1, p2] = value for an indexed property, or base.Name = value
		/// otherwise. The right side is the identifier value in both cases.
		/// </summary>
		private static LanguageElement BuildAssignmentToBaseElementReference(string memberName, LanguageElementCollection parameters) {
			BaseReferenceExpression baseReference = new BaseReferenceExpression();
			Expression leftSide;
			if (parameters != null && parameters.Count > 0)
				leftSide = GetIndexerExpressionWithParameters(baseReference, parameters);
			else
				leftSide = new QualifiedElementReference(baseReference, memberName, SourceRange.Empty);
			return new Assignment { LeftSide = leftSide, Expression = new ElementReferenceExpression(STR_Value) };
		}
		#endregion
		#region BuildReturnBaseElementReference
		/// <summary>
		/// Builds a getter body in the same way as the setter: return base[p1, p2] for an indexed
		/// property, or return base.Name otherwise.
		/// </summary>
		private static LanguageElement BuildReturnBaseElementReference(string memberName, LanguageElementCollection parameters) {
			BaseReferenceExpression baseReference = new BaseReferenceExpression();
			Expression expression;
			if (parameters != null && parameters.Count > 0)
				expression = GetIndexerExpressionWithParameters(baseReference, parameters);
			else
				expression = new QualifiedElementReference(baseReference, memberName, SourceRange.Empty);
			return new Return(expression);
		}
		#endregion
		#region GetIndexerExpressionWithParameters
		/// <summary>
		/// Builds base[a, b], passing each parameter as a reference to its name. A null source or a
		/// null parameter list returns null.
		/// </summary>
		private static Expression GetIndexerExpressionWithParameters(Expression sourceExpression, LanguageElementCollection parameters) {
			if (sourceExpression == null)
				return null;
			if (parameters == null)
				return null;
			Expression result = new IndexerExpression(sourceExpression);
			foreach (LanguageElement parameter in parameters)
				(result as IndexerExpression).AddArgument(new ElementReferenceExpression(parameter.Name));
			return result;
		}
		#endregion
		#region AddBaseMemberCallNode
		/// <summary>
		/// Replaces an override's body with a pass-through to the base member. Finalizers and void
		/// methods get a plain call, every other method returns the base result.
		/// </summary>
		private static void AddBaseMemberCallNode(Member clone) {
			if (clone == null)
				return;
			if (clone is Method) {
				// The type is compared as text. A method typed int gets return base.M(...), while
				// a finalizer, a method with no type, or one typed void or System.Void gets a
				// plain base.M(...) statement.
				bool needReturn = (clone as Method).MethodType != MethodTypeEnum.Finalizer && !string.IsNullOrEmpty(clone.MemberType) && clone.MemberType != "void" && clone.MemberType != "System.Void";
				LanguageElement statement = BuildBaseMethodCallReference((clone as Method), needReturn);
				if (needReturn)
					statement = new Return(statement as Expression);
				// The existing body is cleared first, so the base call becomes the only statement.
				ClearNodes(clone);
				clone.AddNode(statement);
			}
			else if (clone is Property) {
				Property property = (Property)clone;
				// Only the first two child nodes are checked, and Get and Set may appear in either
				// order.
				LanguageElement actor1 = clone.NodeCount > 0 ? clone.Nodes[0] : null;
				LanguageElement actor2 = clone.NodeCount > 1 ? clone.Nodes[1] : null;
				if (actor1 is Get) {
					ClearNodes(actor1);
					actor1.AddNode(BuildReturnBaseElementReference(clone.Name, property.Parameters));
				}
				if (actor2 is Get) {
					ClearNodes(actor2);
					actor2.AddNode(BuildReturnBaseElementReference(clone.Name, property.Parameters));
				}
				if (actor1 is Set) {
					ClearNodes(actor1);
					actor1.AddNode(BuildAssignmentToBaseElementReference(clone.Name, property.Parameters));
				}
				if (actor2 is Set) {
					ClearNodes(actor2);
					actor2.AddNode(BuildAssignmentToBaseElementReference(clone.Name, property.Parameters));
				}
			}
		}
		#endregion

		/// <summary>
		/// Renders an element to source text through the language service. Dropping the final line
		/// terminator lets the text be appended inline, as when a generic modifier is added to an
		/// interface name.
		/// </summary>
		private static string GenerateCode(LanguageElement element, bool removeLineTerminator) {
			if (element == null)
				return string.Empty;
			string code = ParserServices.LanguageService.GenerateElement(element);
			if (removeLineTerminator) {
				code = ParserServices.StringService.RemoveLastLineTerminator(code);
			}
			return code;
		}
		#endregion


		#region methods.public.static

		public static Member ImplementMember(TypeDeclaration activeType, IMemberElement member, bool isInterfaceMember, bool isExplicitImplementation) {
			if (member == null)
				return null;
			// Only a LanguageElement source can be cloned; a member that is not one goes down the
			// create-new path.
			Member memberElement = member is LanguageElement ? member.ToLanguageElement() as Member : null;
			Member clone = GetClonedMemberOrCreateNew(member, memberElement);
			if (clone == null)
				return null;
			clone.IsNew = false;
			// A prototype is rebuilt as a fresh method with its name, type, parameters and modifiers.
			if (member is MethodPrototype) {
				clone = new Method();
				clone.Name = member.Name;
				clone.MemberTypeReference = (member as MethodPrototype).MemberTypeReference;
				(clone as Method).MethodType = (member as MethodPrototype).MethodType;
				clone.AccessSpecifiers = (member as MethodPrototype).AccessSpecifiers.Clone();
				(clone as Method).AddParameters(CreateNewParameters((member as IMethodElement).Parameters));
			}
			// The doc comment is cloned, so the new member does not share it with the source.
			if (memberElement != null && memberElement.DocComment != null)
				clone.SetDocComment(memberElement.DocComment.Clone() as XmlDocComment);
			if (!isInterfaceMember) {
				// An abstract base member becomes an override that keeps the cloned body, loses
				// its implements lists and continues to the remaining steps.
				if (member.IsAbstract) {
					clone.IsAbstract = false;
					clone.IsOverride = true;
					clone.IsNew = false;
					if (clone.Implements != null)
						clone.Implements.Clear();
					if (clone.ImplementsExpressions != null)
						clone.ImplementsExpressions.Clear();
				}
				else if (member.IsVirtual) {
					clone.IsVirtual = false;
					clone.IsOverride = true;
					clone.IsNew = false;
					AddBaseMemberCallNode(clone);
					return clone;
				}
			}
			if (isInterfaceMember) {
				// Interface members read from metadata are abstract; their implementation is not.
				clone.IsAbstract = false;
				// The parent name comes from the parsed type when there is one, or else from the
				// member's parent type name. The generic modifier falls back to the active type's
				// when the parent is not parsed. For example, parent IList with modifier <T> gives
				// IList<T>.
				TypeDeclaration parentType = member.ParentType.ToLanguageElement() as TypeDeclaration;
				string parentItfName = parentType == null ? member.ParentType.Name : parentType.Name;
				GenericModifier genericModifier = parentType != null ? parentType.GenericModifier : activeType != null ? activeType.GenericModifier : null;
				if (genericModifier != null)
					parentItfName += GenerateCode(genericModifier, true);
				// An explicit implementation prefixes the name with the interface, as in
				// IList<T>.Add, and uses default visibility. An implicit implementation clears
				// visibility instead.
				if (isExplicitImplementation) {
					clone.Name = parentItfName + ParserServices.LanguageService.TypeAccessOperator + clone.Name;
					clone.IsDefaultVisibility = true;
				}
				else
					clone.Visibility = MemberVisibility.None;
				string implements = parentItfName;
				// The implements clause is Interface.Member, except for an indexed property, which
				// names only the interface.
				if (!((clone.ElementType == LanguageElementType.Property) && (clone as IPropertyElement).IsIndexed))
					implements += ParserServices.LanguageService.TypeAccessOperator + member.Name;
				clone.AddImplementsExpression(new SnippetExpression(implements));
			}
			if (member is IEventElement) {
				// An explicit event implementation gets empty add and remove accessors when the
				// member has no child nodes yet.
				if (isExplicitImplementation && clone.NodeCount == 0) {
					clone.AddNode(new EventAdd());
					clone.AddNode(new EventRemove());
				}
			}
			return clone;
		}

		/// <summary>
		/// For a method, the body is replaced by the statement. For a property or event, the
		/// statement replaces the body of each of the first two child nodes. A property with no
		/// child nodes gets a Set with a value parameter, unless it is read-only, and then a Get,
		/// each holding the statement. A null member or a null statement does nothing.
		/// </summary>
		public static void AddThrowStatementNode(LanguageElement member, LanguageElement throwStatement) {
			if (member == null || throwStatement == null)
				return;
			if (member is Method) {
				ClearNodes(member);
				member.AddNode(throwStatement);
			}
			else if (member is Property || member is Event) {
				LanguageElement actor1 = member.NodeCount > 0 ? member.Nodes[0] : null;
				LanguageElement actor2 = member.NodeCount > 1 ? member.Nodes[1] : null;
				if (actor1 != null) {
					ClearNodes(actor1);
					actor1.AddNode(throwStatement);
				}
				if (actor2 != null) {
					ClearNodes(actor2);
					actor2.AddNode(throwStatement);
				}
				if (actor1 == null && actor2 == null && member is Property) {
					Property property = (Property)member;
					if (!property.IsReadOnly) {
						Set set = new Set();
						set.AddParameter(new Param(property.MemberType, STR_Value));
						set.AddNode(throwStatement);
						member.AddNode(set);
					}
					Get get = new Get();
					get.AddNode(throwStatement);
					member.AddNode(get);
				}
			}
		}
		#endregion
	}
}
