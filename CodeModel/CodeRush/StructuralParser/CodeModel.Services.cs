/*
 * Resolves type references and simple wrapper expressions to declarations, and serves the source
 * model service's type-name handling; the other service queries depend on the host. The resolver
 * first searches the tree that holds the reference, walking up to its root and then depth-first
 * through every node. If nothing matches there, it looks the name up by reflection in the loaded
 * assemblies. A type found that way is turned into a bare declaration placed in its namespace and
 * cached per Type, so repeated lookups return the same instance. The cache lives in the resolver
 * instance, not in a static field.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace DevExpress.CodeRush.StructuralParser {
	#region Type cache
	/// <summary>
	/// A cached type whose members can be freed and loaded again from the file cache.
	/// </summary>
	public interface ICachedMemberType {
		bool CanReleaseMembers();
		void ReleaseMembers();
		void SetMembers(IElementCollection members);
		bool MembersAreReleasedWithoutLock { get; }
	}
	/// <summary>
	/// How much a cached type is in use; the release policy reads it.
	/// </summary>
	public interface IPriority {
		void ResetToDefault();
		void UpdatePriority();
	}
	/// <summary>
	/// Supplies the members of a cached type whose members have been released.
	/// </summary>
	public interface IFileCacheProvider {
		IElementCollection LoadMembers(ICachedMemberType type);
	}
	#endregion

	#region Declared only
	// Types the contracts here name; the host builds them, this model does not.
	public interface IDelegateElement : IElement {
	}
	public interface IBaseVariable : IElement {
	}
	public interface IDecoupledStorage {
	}
	public interface IDocument {
	}
	public class ProjectElement {
	}
	public class SolutionElement {
	}
	public abstract class CodeElement : LanguageElement {
	}
	public class CommentCollection : NodeList {
	}
	public class ScopeResolveResult {
	}
	public class VariablesCache {
	}
	public class SourceTreeNormalizer {
	}
	public enum SourceFileBuildAction { None, Compile, Content, EmbeddedResource }
	#endregion

	/// <summary>
	/// Finds the declaration of a type reference: a type declared in the reference's source tree,
	/// else a framework type (a C# keyword or a full name) found by reflection, given as a
	/// declaration in its namespace.
	/// </summary>
	public class SourceTreeResolver : ISourceTreeResolver {
		/// <summary>
		/// Maps each reflected Type to the one declaration built for it; entries are only added and
		/// never removed, so the map grows with each distinct framework type resolved.
		/// </summary>
		readonly Dictionary<Type, TypeDeclaration> _FrameworkTypes = new Dictionary<Type, TypeDeclaration>();

		/// <summary>
		/// A null reference or an empty name resolves to null before any search runs.
		/// </summary>
		public IElement Resolve(ITypeReferenceExpression expression) {
			if (expression == null || string.IsNullOrEmpty(expression.Name))
				return null;
			// The arity is the number of type arguments written at the reference, so List<int>
			// gives 1 and a non-generic name gives 0; it must equal the declaration's
			// type-parameter count to match.
			int arity = expression.IsGeneric ? expression.TypeArguments.Count : 0;
			// The search starts from the topmost ancestor, so any type declared anywhere in the
			// same tree can match, not only those in enclosing scopes.
			LanguageElement root = expression as LanguageElement;
			while (root != null && root.Parent != null)
				root = root.Parent;
			TypeDeclaration declaration = FindDeclaration(root, expression.Name, arity);
			if (declaration != null)
				return declaration;
			// The name is first passed through CSharpLanguageService.GetFullTypeName; when that
			// yields null, the name is used as written.
			Type type = FindFrameworkType(CSharpLanguageService.GetFullTypeName(expression.Name) ?? expression.Name, arity);
			return type != null ? GetFrameworkDeclaration(type) : null;
		}
		/// <summary>
		/// The Class ancestor is tried before the Struct ancestor; null results if neither is
		/// found.
		/// </summary>
		public IElement Resolve(IThisReferenceExpression expression) {
			if (expression == null)
				return null;
			return expression.GetParent(LanguageElementType.Class) ?? expression.GetParent(LanguageElementType.Struct);
		}
		public IElement Resolve(IParenthesizedExpression expression) {
			// These two unwrap their inner expression and resolve it through ResolveExpression, so
			// nested wrappers such as ((x)) unwrap one level per call.
			return expression != null ? ResolveExpression(expression.Expression) : null;
		}
		public IElement Resolve(IAwaitExpression expression) {
			return expression != null ? ResolveExpression(expression.SourceExpression) : null;
		}
		/// <summary>
		/// An omitted argument refers to nothing.
		/// </summary>
		public IElement Resolve(IEmptyArgumentExpression expression) {
			return null;
		}
		/// <summary>
		/// Only type references, this, parentheses and await are followed; any other expression
		/// kind resolves to null.
		/// </summary>
		IElement ResolveExpression(IExpression expression) {
			if (expression is ITypeReferenceExpression)
				return Resolve((ITypeReferenceExpression)expression);
			if (expression is IThisReferenceExpression)
				return Resolve((IThisReferenceExpression)expression);
			if (expression is IParenthesizedExpression)
				return Resolve((IParenthesizedExpression)expression);
			if (expression is IAwaitExpression)
				return Resolve((IAwaitExpression)expression);
			return null;
		}
		/// <summary>
		/// A declaration matches by its name or its full name and by its count of type parameters.
		/// </summary>
		static TypeDeclaration FindDeclaration(LanguageElement scope, string name, int arity) {
			// Pre-order and depth-first: the scope itself is tested before its child nodes, and
			// the first match ends the search. When two types share a name and arity, the one met
			// first in node order wins.
			if (scope == null)
				return null;
			TypeDeclaration declaration = scope as TypeDeclaration;
			if (declaration != null) {
				int count = declaration.GenericModifier != null ? declaration.GenericModifier.TypeParameters.Count : 0;
				// The full name is the parent namespace's full name plus the type name, e.g.
				// "System.Collections" and "List" give "System.Collections.List"; without a
				// namespace it is the bare name.
				string fullName = declaration.ParentNamespace != null ? declaration.ParentNamespace.FullName + "." + declaration.Name : declaration.Name;
				if (count == arity && (declaration.Name == name || fullName == name))
					return declaration;
			}
			foreach (LanguageElement node in scope.Nodes) {
				TypeDeclaration result = FindDeclaration(node, name, arity);
				if (result != null)
					return result;
			}
			return null;
		}
		static Type FindFrameworkType(string fullName, int arity) {
			// Reflection names generic types with a backtick and arity, so
			// "System.Collections.Generic.List" with arity 1 becomes
			// "System.Collections.Generic.List`1".
			string typeName = arity > 0 ? fullName + "`" + arity : fullName;
			// Assemblies are scanned in the order the app domain returns them; the first public
			// match wins. Nested types report IsPublic false, so only top-level public types are
			// found.
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				// The false argument makes a missing type yield null instead of throwing.
				Type type = assembly.GetType(typeName, false);
				if (type != null && type.IsPublic)
					return type;
			}
			return null;
		}
		TypeDeclaration GetFrameworkDeclaration(Type type) {
			TypeDeclaration result;
			if (_FrameworkTypes.TryGetValue(type, out result))
				return result;
			// The arity suffix is cut off for generic definitions, so "List`1" becomes "List".
			string name = type.IsGenericTypeDefinition ? type.Name.Substring(0, type.Name.IndexOf('`')) : type.Name;
			// The kind is chosen in this order: interface, enum, other value type, then class. An
			// enum is also a value type, so the enum test must come before the struct test.
			if (type.IsInterface)
				result = new Interface(name);
			else if (type.IsEnum)
				result = new Enumeration(name);
			else if (type.IsValueType)
				result = new Struct(name);
			else
				result = new Class(name);
			// A type without a namespace keeps no parent; otherwise it goes into a new Namespace
			// node created for it alone on each cache miss.
			if (!string.IsNullOrEmpty(type.Namespace))
				new Namespace(type.Namespace).AddNode(result);
			_FrameworkTypes[type] = result;
			return result;
		}
	}

	/// <summary>
	/// The source model service; of its queries only type-name handling works without the host's
	/// solution, the others need the host.
	/// </summary>
	public class SourceModelService : ISourceModelService {
		/// <summary>
		/// Matches one or more identifier-plus-dot runs that are followed by a letter or
		/// underscore, so only the qualifier parts of dotted names are matched. The \b keeps a
		/// match from starting inside an identifier.
		/// </summary>
		static readonly Regex _Qualifiers = new Regex(@"\b(?:[A-Za-z_][A-Za-z0-9_]*\.)+(?=[A-Za-z_])");

		/// <summary>
		/// Drops the namespace (every qualifier) of each type name in the text:
		/// "System.Collections.Generic.List&lt;System.Int32&gt;" gives "List&lt;Int32&gt;".
		/// </summary>
		public string StripNamespace(string typeFullName) {
			// In "Dictionary<System.String, System.Int32>", each "System." run is removed
			// separately, giving "Dictionary<String, Int32>"; null returns null.
			return typeFullName == null ? null : _Qualifiers.Replace(typeFullName, string.Empty);
		}

		#region Host queries
		/// <summary>
		/// Builds a new exception for each caller to throw.
		/// </summary>
		static NotSupportedException NeedsHost() {
			return new NotSupportedException("This query needs the host's solution.");
		}
		/// <summary>
		/// Every member from here to the end of the class throws NotSupportedException.
		/// </summary>
		public LanguageElementCollection GetTypes(LanguageElement element) { throw NeedsHost(); }
		public LanguageElementCollection GetTypes(LanguageElement element, bool findRecursive) { throw NeedsHost(); }
		public LanguageElementCollection GetNamespaces(LanguageElement element) { throw NeedsHost(); }
		public LanguageElementCollection GetNamespaces(LanguageElement element, bool findRecursive) { throw NeedsHost(); }
		public LanguageElementCollection GetTypesOrNamespaces(LanguageElement element) { throw NeedsHost(); }
		public LanguageElementCollection GetTypesOrNamespaces(LanguageElement element, bool findRecursive) { throw NeedsHost(); }
		public LanguageElementCollection GetMembers(LanguageElement element) { throw NeedsHost(); }
		public LanguageElementCollection GetMembers(LanguageElement element, bool findRecursive) { throw NeedsHost(); }
		public LanguageElement FindElement(LanguageElementCollection elements, string name) { throw NeedsHost(); }
		public LanguageElement FindElementByFullName(LanguageElementCollection elements, string fullName) { throw NeedsHost(); }
		public LanguageElementCollection FindElements(LanguageElementCollection elements, string name) { throw NeedsHost(); }
		public LanguageElement FindMember(LanguageElement element, string name) { throw NeedsHost(); }
		public LanguageElementCollection FindMembers(LanguageElement element, string name) { throw NeedsHost(); }
		public ITypeElement FindType(string typeName) { throw NeedsHost(); }
		public ITypeElement FindType(string typeToFind, LanguageElement startNode) { throw NeedsHost(); }
		public LanguageElement FindTypeOrNamespace(LanguageElement element, string name) { throw NeedsHost(); }
		public LanguageElement FindTypeOrNamespace(LanguageElement element, string name, bool recursive) { throw NeedsHost(); }
		public LanguageElement FindElementByLocation(LanguageElementCollection elements, string location) { throw NeedsHost(); }
		public Namespace FindNamespaceByLocation(LanguageElement element, string location) { throw NeedsHost(); }
		public LanguageElement FindTypeOrNamespaceByLocation(LanguageElement element, string location) { throw NeedsHost(); }
		public CommentCollection GetComments(CodeElement element) { throw NeedsHost(); }
		public Expression GetExpressionInRange(LanguageElement element, SourceRange range) { throw NeedsHost(); }
		public IElement GetDeclaration(IElement element) { throw NeedsHost(); }
		public IElement GetDeclaration(IElement element, bool restore) { throw NeedsHost(); }
		public IElement GetDeclaration(IElement start, string identifier) { throw NeedsHost(); }
		public IElement GetDeclaration(IElement start, string identifier, bool restore) { throw NeedsHost(); }
		public ITypeElement[] GetBaseTypes(ITypeElement element) { throw NeedsHost(); }
		public ITypeElement[] GetAllBaseTypes(ITypeElement element) { throw NeedsHost(); }
		public string GetProjectConfigurationName(ProjectElement project) { throw NeedsHost(); }
		public string StripNamespace(SourceFile targetFile, SourcePoint targetPoint, string fullTypeName) { throw NeedsHost(); }
		public string StripNamespace(SourceFile targetFile, ITypeElement typeElement, bool checkForBuiltInType) { throw NeedsHost(); }
		public StringCollection GetAspImportedNamespaces(ProjectElement project) { throw NeedsHost(); }
		public SourceFileBuildAction GetBuildAction(SourceFile fileNode) { throw NeedsHost(); }
		public IDecoupledStorage GetStorage(SolutionElement solution, string page) { throw NeedsHost(); }
		public IDecoupledStorage GetStorage(SolutionElement solution, string category, string page) { throw NeedsHost(); }
		public IDecoupledStorage GetStorage(ProjectElement project, string page) { throw NeedsHost(); }
		public IDecoupledStorage GetStorage(ProjectElement project, string category, string page) { throw NeedsHost(); }
		public bool InMacroCall(LanguageElement element) { throw NeedsHost(); }
		public void OnFarCacheChanged() { throw NeedsHost(); }
		public void ReloadProjectDefines(ProjectElement project) { throw NeedsHost(); }
		public void OnFarCacheInSync() { throw NeedsHost(); }
		public void OnAfterCacheElementUpdate(ProjectElement project, string fileName) { throw NeedsHost(); }
		public void OnBeforeCacheElementUpdate(ProjectElement project, string fileName) { throw NeedsHost(); }
		public void OnProjectItemLoaded(ProjectElement project, string fileName) { throw NeedsHost(); }
		public void OnProjectItemParsed(ProjectElement project, string fileName) { throw NeedsHost(); }
		public void OnAfterPreprocessMacro(string fileName, IDocument document, LanguageElement aElement) { throw NeedsHost(); }
		public void OnFileChanged(string filePath) { throw NeedsHost(); }
		public ProjectElement ActiveProject { get { throw NeedsHost(); } }
		public SolutionElement SolutionNode { get { throw NeedsHost(); } }
		public SolutionElement ActiveSolution { get { throw NeedsHost(); } }
		public bool UsePostponedParsing { get { throw NeedsHost(); } }
		#endregion
	}
}

namespace DevExpress.CodeRush.StructuralParser.CodeAnalysis.Duplication {
	// Declared only: the duplicate-code engine that fills them is not part of this model.
	public class DuplicateCodeBlockMatchingResult {
	}
	public class FileSignature {
	}
	public class CacheFileSystem {
	}
	public class DuplicateCodeVector {
	}
	public class DuplicateCodeVectorSpace {
	}
}
