/*
 * Contract for the source model. It looks up types, namespaces, members and declarations under a
 * LanguageElement, strips namespaces, and provides storage for each solution and project. It also
 * declares notification methods for cache, parse and file events. Many lookups come in pairs in
 * which the longer overload adds a flag such as findRecursive or restore. Members marked
 * EditorBrowsable Never are hidden from IntelliSense in other assemblies but remain callable.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using DevExpress.CodeRush.Common;

namespace DevExpress.CodeRush.StructuralParser {
	public interface ISourceModelService {
		LanguageElementCollection GetTypes(LanguageElement element);
		LanguageElementCollection GetTypes(LanguageElement element, bool findRecursive);
		LanguageElementCollection GetNamespaces(LanguageElement element);
		LanguageElementCollection GetNamespaces(LanguageElement element, bool findRecursive);
		LanguageElementCollection GetTypesOrNamespaces(LanguageElement element);
		LanguageElementCollection GetTypesOrNamespaces(LanguageElement element, bool findRecursive);
		LanguageElementCollection GetMembers(LanguageElement element);
		LanguageElementCollection GetMembers(LanguageElement element, bool findRecursive);
		/// <summary>
		/// For the same collection and name, FindElement yields one LanguageElement and
		/// FindElements yields a collection. FindElementByFullName matches on a full name instead.
		/// </summary>
		LanguageElement FindElement(LanguageElementCollection elements, string name);
		LanguageElement FindElementByFullName(LanguageElementCollection elements, string fullName);
		LanguageElementCollection FindElements(LanguageElementCollection elements, string name);
		LanguageElement FindMember(LanguageElement element, string name);
		LanguageElementCollection FindMembers(LanguageElement element, string name);
		ITypeElement FindType(string typeName);
		ITypeElement FindType(string typeToFind, LanguageElement startNode);
		LanguageElement FindTypeOrNamespace(LanguageElement element, string name);
		LanguageElement FindTypeOrNamespace(LanguageElement element, string name, bool recursive);
		LanguageElement FindElementByLocation(LanguageElementCollection elements, string location);
		Namespace FindNamespaceByLocation(LanguageElement element, string location);
		LanguageElement FindTypeOrNamespaceByLocation(LanguageElement element, string location);
		CommentCollection GetComments(CodeElement element);
		Expression GetExpressionInRange(LanguageElement element, SourceRange range);
		/// <summary>
		/// The four GetDeclaration overloads start from an element alone or from a start element
		/// with an identifier, and each form has a variant that takes a restore flag.
		/// </summary>
		IElement GetDeclaration(IElement element);
		IElement GetDeclaration(IElement element, bool restore);
		IElement GetDeclaration(IElement start, string identifier);
		IElement GetDeclaration(IElement start, string identifier, bool restore);
		/// <summary>
		/// Both methods return an ITypeElement array for one type element, separating direct base
		/// types from the full set.
		/// </summary>
		ITypeElement[] GetBaseTypes(ITypeElement element);
		ITypeElement[] GetAllBaseTypes(ITypeElement element);
		string GetProjectConfigurationName(ProjectElement project);
		/// <summary>
		/// StripNamespace comes in three forms: from a full name alone, from a full name at a point
		/// in a target file, or from a type element with a flag for checking built-in types.
		/// </summary>
		string StripNamespace(string typeFullName);
		string StripNamespace(SourceFile targetFile, SourcePoint targetPoint, string fullTypeName);
		string StripNamespace(SourceFile targetFile, ITypeElement typeElement, bool checkForBuiltInType);
		StringCollection GetAspImportedNamespaces(ProjectElement project);
		SourceFileBuildAction GetBuildAction(SourceFile fileNode);
		/// <summary>
		/// Storage is found by solution or project plus a page, and another overload of each adds a
		/// category.
		/// </summary>
		IDecoupledStorage GetStorage(SolutionElement solution, string page);
		IDecoupledStorage GetStorage(SolutionElement solution, string category, string page);
		IDecoupledStorage GetStorage(ProjectElement project, string page);
		IDecoupledStorage GetStorage(ProjectElement project, string category, string page);
		bool InMacroCall(LanguageElement element);
		/// <summary>
		/// EditorBrowsable(Never) hides this notification method from IntelliSense in other
		/// assemblies, and code compiled against it still calls it normally.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		void OnFarCacheChanged();
		[EditorBrowsable(EditorBrowsableState.Never)]
		void ReloadProjectDefines(ProjectElement project);
		[EditorBrowsable(EditorBrowsableState.Never)]
		void OnFarCacheInSync();
		[EditorBrowsable(EditorBrowsableState.Never)]
		void OnAfterCacheElementUpdate(ProjectElement project, string fileName);
		[EditorBrowsable(EditorBrowsableState.Never)]
		void OnBeforeCacheElementUpdate(ProjectElement project, string fileName);
		[EditorBrowsable(EditorBrowsableState.Never)]
		void OnProjectItemLoaded(ProjectElement project, string fileName);
		[EditorBrowsable(EditorBrowsableState.Never)]
		void OnProjectItemParsed(ProjectElement project, string fileName);
		[EditorBrowsable(EditorBrowsableState.Never)]
		void OnAfterPreprocessMacro(string fileName, IDocument document, LanguageElement aElement);
		[EditorBrowsable(EditorBrowsableState.Never)]
		void OnFileChanged(string filePath);

		ProjectElement ActiveProject { get; }
		/// <summary>
		/// Obsolete makes each use of SolutionNode produce a compiler warning that points to
		/// ActiveSolution, which has the same SolutionElement type.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use ActiveSolution instead.")]
		SolutionElement SolutionNode { get; }
		SolutionElement ActiveSolution { get; }
		[EditorBrowsable(EditorBrowsableState.Never)]
		bool UsePostponedParsing { get; }
	}
}
