/*
 * Builds source text for constructors of a target type that mirror a set of constructor elements,
 * each one being made separately by GenerateConstructor and the results joined in order. Each
 * mirror takes the target type's name, the source's visibility and static flag, an initializer
 * forwarding every parameter name, a placeholder body and parameters whose types are remapped.
 * Type parameters of the source's declaring type are mapped to the type arguments that the target
 * passes to its primary ancestor, by position, and the namespaces of resolved parameter types are
 * collected for the caller. Doc comments and attribute sections of source constructors are copied
 * in front of the generated constructor, with the declaring type's name renamed to the target's.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DevExpress.CodeRush.Core;

namespace DevExpress.CodeRush.StructuralParser.Helpers {
	/// <summary>
	/// Hidden from editor member lists; every member is static and no state is kept between calls.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class MissingConstructorsHelper {
		const string STR_SystemObject = "System.Object";
		#region static

		/// <summary>
		/// Inserted verbatim as the body text of generated constructors, one per constructor, so
		/// the caller can find the caret and marker positions in the returned code.
		/// </summary>
		public const string STR_Caret = "«Caret»";
		public const string STR_Marker = "«Marker»";

		#region public
		/// <summary>
		/// Passing false means the result starts with a newline.
		/// </summary>
		public static string GetConstructorsCode(IElementCollection constructors, TypeDeclaration type) {
			return GetConstructorsCode(constructors, type, false);
		}

		/// <summary>
		/// The collected namespaces go into a throwaway list, so callers that need them must use
		/// the four-argument overload.
		/// </summary>
		public static string GetConstructorsCode(IElementCollection constructors, TypeDeclaration type, bool isCodeBlockStart) {
			List<string> dependantNamespaces = new List<string>();
			return GetConstructorsCode(constructors, type, isCodeBlockStart, dependantNamespaces);
		}

		/// <summary>
		/// Appends one constructor per method element; only the first gets the caret, the rest get
		/// markers. Namespaces of parameter types are collected into dependantNamespaces without
		/// duplicates. A leading newline is added unless output starts a code block.
		/// </summary>
		public static string GetConstructorsCode(IElementCollection constructors, TypeDeclaration type, bool isCodeBlockStart, List<string> dependantNamespaces) {
			string code = string.Empty;
			// Null input returns an empty string with no leading newline, unlike an empty
			// collection, which still yields the newline when isCodeBlockStart is false.
			if (constructors == null || type == null)
				return code;
			bool isFirst = true;
			// Elements that are not method elements are skipped and leave isFirst set, so for
			// [field, ctorA, ctorB] ctorA gets the caret and ctorB a marker.
			foreach (IElement constructor in constructors) {
				IMethodElement constructorElement = constructor as IMethodElement;
				if (constructorElement != null) {
					code += GenerateConstructor(constructorElement, type, isFirst, dependantNamespaces);
					// Cleared after the first method element even when it produced no text, such
					// as a private constructor, so in that case no output carries the caret.
					isFirst = false;
				}
			}
			if (!isCodeBlockStart)
				return Environment.NewLine + code;
			return code;
		}
		#endregion

		#region private
		#region GenerateConstructor
		static string GenerateConstructor(IMethodElement constructor, TypeDeclaration type, bool isFirst, List<string> dependantNamespaces) {
			if (constructor == null || type == null)
				return string.Empty;
			// A constructor that does not convert to a Method yields no code.
			Method sourceConstructor = constructor.ToLanguageElement() as Method;
			if (sourceConstructor == null)
				return string.Empty;
			// A constructor converted alone is put in its converted type, whose type parameters
			// then map to the type arguments as for a base type in source.
			if (sourceConstructor.Parent == null && constructor.ParentType != null) {
				TypeDeclaration baseType = constructor.ParentType.ToLanguageElement() as TypeDeclaration;
				if (baseType != null)
					baseType.AddNode(sourceConstructor);
			}
			// Private base constructors cannot be chained to, so they are skipped.
			if (sourceConstructor.Visibility == MemberVisibility.Private)
				return string.Empty;
			// Order matters: properties first, then the initializer and body, then parameters,
			// before the element is turned into text.
			string className = type.Name;
			Method newConstructor = new Method(className);
			SetConstructorProperties(type, newConstructor, sourceConstructor);
			SetConstructorNodes(newConstructor, sourceConstructor, isFirst);
			SetConstructorParameters(newConstructor, sourceConstructor, type, dependantNamespaces);
			// Doc comments and attributes are copied only from source constructors, not from
			// referenced assemblies.
			string supportCode = constructor.InReferencedAssembly ? string.Empty : GetSupportElementsCode(sourceConstructor, className);
			// Support code is trimmed and joined with a literal carriage return and line feed
			// rather than Environment.NewLine.
			string generatedCode = ParserServices.LanguageService.GenerateElement(newConstructor);
			if (string.IsNullOrEmpty(supportCode))
				return generatedCode;
			else
				return string.Format("{0}\r\n{1}", supportCode.Trim(), generatedCode);
		}
		#endregion
		/// <summary>
		/// The body is plain snippet text, a caret or marker followed by a newline, not parsed
		/// statements.
		/// </summary>
		static SnippetCodeElement GenerateConstructorBody(bool isFirst) {
			string code = isFirst ? STR_Caret : STR_Marker;
			code = code + Environment.NewLine;
			return new SnippetCodeElement(code);
		}
		/// <summary>
		/// The clone keeps the parameter's name and modifiers; only its type reference is replaced
		/// with a new one built from text.
		/// </summary>
		static Param GetConstructorParameter(Param param, TypeDeclaration type, List<string> dependantNamespaces) {
			if (param == null || type == null)
				return null;
			Param newParam = (Param)param.Clone();
			TypeReferenceExpression paramTypeRef = param.MemberTypeReference;
			ITypeReferenceExpression sourceType = paramTypeRef != null ? paramTypeRef.GetElementType() : null;
			if (sourceType != null) {
				// The namespace is recorded only when the element type resolves to a type with a
				// parent namespace.
				ITypeElement typeElement = sourceType.Resolve(ParserServices.SourceTreeResolver) as ITypeElement;
				if (typeElement != null && typeElement.ParentNamespace != null) {
					string ns = typeElement.ParentNamespace.FullName;
					if (!dependantNamespaces.Contains(ns))
						dependantNamespaces.Add(ns);
				}
			}
			if (paramTypeRef != null) {
				bool isNullable;
				// For a parameter of type List<T> in a target deriving from Base<int>, the mapping
				// yields List<int>; a null mapping keeps the original reference.
				IEnumerable<IElement> paramTypeParameters = GetGenericTypeParameters(paramTypeRef, out isNullable);
				TypeReferenceExpression paramTypeArguments = GetGenericTypeArguments(paramTypeParameters, type, paramTypeRef, isNullable);
				if (paramTypeArguments != null)
					paramTypeRef = paramTypeArguments;
				// The type is simplified against the target's file and its namespace stripped, so
				// the new reference holds only the short name and relies on the collected
				// namespaces being imported.
				paramTypeRef = SourceModelUtils.SimplifyTypeReference(type.FileNode, paramTypeRef);
				string paramTypeName = ParserServices.LanguageService.GenerateExpressionCode(paramTypeRef);
				paramTypeName = ParserServices.SourceModelService.StripNamespace(paramTypeName);
				newParam.MemberTypeReference = new TypeReferenceExpression(paramTypeName);
			}
			return newParam;
		}
		#region GenerateInitializer
		static ConstructorInitializer GenerateInitializer(Method sourceConstructor) {
			if (sourceConstructor == null)
				return null;
			ElementBuilder eb = ParserServices.LanguageService.GetActiveElementBuilder();
			ExpressionCollection paramsRefs = new ExpressionCollection();
			// Arguments are references to the source parameter names in order, which match the new
			// constructor's cloned parameter names.
			foreach (LanguageElement parameter in sourceConstructor.Parameters) {
				paramsRefs.Add(new ElementReferenceExpression(parameter.Name));
			}
			return eb.BuildConstructorInitializer(sourceConstructor.Name, paramsRefs);
		}
		#endregion
		#region GetGenericTypeArguments
		/// <summary>
		/// Maps the base constructor's generic type parameters to the arguments the derived type
		/// passes to its primary ancestor, by position. For base&lt;T&gt; with derived :
		/// base&lt;int&gt;, T becomes int. A parameter type that is itself a type parameter
		/// resolves to the bare argument.
		/// </summary>
		static TypeReferenceExpression GetGenericTypeArguments(IEnumerable<IElement> typeParameters, TypeDeclaration type, TypeReferenceExpression typeRef, bool isNullable) {
			if (typeParameters == null || type == null || typeRef == null)
				return null;
			// The clone's arguments are rebuilt one per entry; entries that are not type
			// parameters are copied through unchanged.
			TypeReferenceExpression result = typeRef.Clone() as TypeReferenceExpression;
			result.TypeArguments.Clear();
			foreach (IElement typeParameter in typeParameters) {
				TypeParameter tParam = typeParameter as TypeParameter;
				if (tParam == null) {
					result.TypeArguments.Add(typeParameter.Clone() as IElement);
					continue;
				}
				int paramIndex = 0;
				GenericModifier parentGenericModifier = tParam.Parent as GenericModifier;
				if (parentGenericModifier != null)
					paramIndex = parentGenericModifier.TypeParameters.IndexOf(tParam);
				// A parameter missing from its modifier falls back to the first argument.
				if (paramIndex < 0)
					paramIndex = 0;
				ITypeReferenceExpression ancestorRef = type.PrimaryAncestorType;
				ITypeReferenceExpressionCollection ancestorArgs = ancestorRef.TypeArguments;
				// A type parameter whose index is past the ancestor's argument count adds nothing
				// to the result.
				if (ancestorArgs != null && paramIndex < ancestorArgs.Count) {
					TypeReferenceExpression arg = ancestorArgs[paramIndex].ToLanguageElement() as TypeReferenceExpression;
					if (arg != null) {
						// Nullability is copied from the original argument at the same position,
						// so Dictionary<T, U?> with an ancestor Base<int, long> becomes
						// Dictionary<int, long?>.
						if (typeRef.IsGeneric) {
							arg = arg.Clone() as TypeReferenceExpression;
							arg.IsNullable = typeRef.TypeArguments[result.TypeArguments.Count].IsNullable;
							result.TypeArguments.Add(arg);
						}
						else
							return arg.Clone() as TypeReferenceExpression;
					}
				}
			}
			return result;
		}
		#endregion
		#region GetGenericTypeParameters
		/// <summary>
		/// Returns the type parameter itself, or one entry per generic argument (a nullable argument
		/// is looked up by its base type but kept as written). Null when nothing was found.
		/// </summary>
		static IEnumerable<IElement> GetGenericTypeParameters(TypeReferenceExpression typeRef, out bool isNullable) {
			isNullable = false;
			if (typeRef == null)
				return null;
			List<IElement> result = new List<IElement>();
			// A reference that is itself a type parameter yields just that declaration.
			IElement elementDeclaration = typeRef.GetDeclaration() as ITypeParameter;
			if (elementDeclaration == null) {
				if (typeRef.IsGeneric && typeRef.TypeArguments.Count > 0) {
					for (int i = 0; i < typeRef.TypeArguments.Count; i++) {
						TypeReferenceExpression typeParameterRef = typeRef.TypeArguments[i];
						if(typeParameterRef != null) {
							// The flag is raised if any argument is nullable, not per argument.
							if (typeParameterRef.IsNullable) {
								isNullable = true;
								typeParameterRef = typeParameterRef.BaseType;
							}
							elementDeclaration = typeParameterRef.GetDeclaration() as ITypeParameter;
						}
						if (elementDeclaration != null)
							result.Add(elementDeclaration);
						else
							result.Add(typeRef.TypeArguments[i]);
					}
				}
			}
			else
				result.Add(elementDeclaration);
			if (result.Count == 0)
				return null;
			// Entries are turned into language elements so GetGenericTypeArguments can cast them
			// to TypeParameter and read the parent modifier.
			for (int i = 0; i < result.Count; i++)
				result[i] = result[i].ToLanguageElement();
			return result;
		}
		#endregion
		#region GetSupportElementsCode
		static string GetSupportElementsCode(Member member, string targetTypeName) {
			if (member == null || targetTypeName == null)
				return string.Empty;
			LanguageElement element = null;
			// The doc comment is placed before the attribute sections and both are generated as
			// one block.
			ElementList supportElements = new ElementList();
			if (member.DocComment != null) {
				element = member.DocComment.Clone() as LanguageElement;
				ReplaceTypeNameInXMLText(member, element as XmlDocComment, targetTypeName);
				supportElements.AddNode(element);
			}
			for (int i = 0; i < member.AttributeSectionsCount; i++) {
				LanguageElement section = member.AttributeSections[i];
				if (section != null) {
					element = section.Clone() as LanguageElement;
					supportElements.AddNode(element);
				}
			}
			return ParserServices.LanguageService.GenerateElement(supportElements);
		}
		#endregion
		#region ReplaceTypeNameInXMLText
		static void ReplaceTypeNameInXMLText(Member member, XmlDocComment xmlDocComment, string targetTypeName) {
			if (member == null || xmlDocComment == null || string.IsNullOrEmpty(targetTypeName))
				return;
			// The name to replace is that of the member's declaring type, so a member with no
			// parent type leaves the comment unchanged.
			LanguageElement element = member.GetParentTypeDeclaration();
			if (element == null)
				return;
			ReplaceTypeNameInXMLTextInNodes(xmlDocComment.Nodes, element.Name, targetTypeName);
		}
		static void ReplaceTypeNameInXMLTextInNodes(NodeList nodes, string sourceTypeName, string targetTypeName) {
			if (nodes == null || string.IsNullOrEmpty(sourceTypeName) || string.IsNullOrEmpty(targetTypeName))
				return;
			for(int i = 0; i < nodes.Count; i++) {
				LanguageElement node = nodes[i];
				if(node is XmlText) {
					string value = node.Name;
					// Doc text gets a plain substring replace, so any text containing the base
					// type name changes; attributes are replaced only on exact match.
					if (value.IndexOf(sourceTypeName) >= 0) {
						value = value.Replace(sourceTypeName, targetTypeName);
						node.Name = value;
					}
				} else if(node is XmlAttribute) {
					XmlAttribute attribute = node as XmlAttribute;
					if (attribute != null && attribute.Value == sourceTypeName) {
						attribute.Value = targetTypeName;
					}
				}
				else {
					// Elements other than text and attributes are searched through both their
					// child and detail nodes.
					ReplaceTypeNameInXMLTextInNodes(node.Nodes, sourceTypeName, targetTypeName);
					ReplaceTypeNameInXMLTextInNodes(node.DetailNodes, sourceTypeName, targetTypeName);
				}
			}
		}
		#endregion
		#region SetConstructorNodes
		/// <summary>
		/// The initializer is added only when there are parameters, since a parameterless base
		/// constructor is called implicitly.
		/// </summary>
		static void SetConstructorNodes(Method newConstructor, Method sourceConstructor, bool isFirst) {
			if (sourceConstructor.ParameterCount > 0) {
				ConstructorInitializer constructorInitializer = GenerateInitializer(sourceConstructor);
				ElementBuilder eb = ParserServices.LanguageService.GetActiveElementBuilder();
				// The builder attaches the initializer, so it ends up ahead of the placeholder
				// body added next.
				eb.AddConstructorInitializer(newConstructor, constructorInitializer);
			}
			newConstructor.AddNode(GenerateConstructorBody(isFirst));
		}
		#endregion
		#region SetConstructorParameters
		static void SetConstructorParameters(Method newConstructor, Method sourceConstructor, TypeDeclaration type, List<string> dependantNamespaces) {
			if (newConstructor == null || sourceConstructor == null || type == null)
				return;
			// Parameters are added in source order, one new parameter for each.
			foreach (Param parameter in sourceConstructor.Parameters) {
				Param newParameter = GetConstructorParameter(parameter, type, dependantNamespaces);
				newConstructor.Parameters.Add(newParameter);
			}
		}
		#endregion
		#region SetConstructorProperties
		/// <summary>
		/// Internal counts here as well, so internal constructors also lose their modifier in
		/// sealed types.
		/// </summary>
		static bool IsProtectedVisibility(MemberVisibility visibility)
		{
			return visibility == MemberVisibility.Internal || 
				visibility == MemberVisibility.Protected ||
				visibility == MemberVisibility.ProtectedFriend;
		}
		/// <summary>
		/// Sealed types cannot be derived from, so internal, protected and protected-internal
		/// constructors lose their visibility modifier.
		/// </summary>
		static void SetConstructorProperties(TypeDeclaration type, Method newConstructor, Method sourceConstructor) {
			if (newConstructor == null || sourceConstructor == null)
				return;
			// Forced to constructor even if the source element had another method type.
			newConstructor.MethodType = MethodTypeEnum.Constructor;
			newConstructor.Visibility = sourceConstructor.Visibility;
			if (type.IsSealed && IsProtectedVisibility(newConstructor.Visibility))
				newConstructor.Visibility = MemberVisibility.None;
			// Static source constructors produce static copies.
			newConstructor.IsStatic = sourceConstructor.IsStatic;
		}
		#endregion
		#endregion
		#endregion
	}
}
