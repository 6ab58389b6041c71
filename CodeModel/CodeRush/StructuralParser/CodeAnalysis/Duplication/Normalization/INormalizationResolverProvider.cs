/*
 * Gives normalization code access to name resolution: a resolver, resolved scopes, variable caches
 * for each element, and the first declarations and references of variables within a scope.
 */
using System.Collections.Generic;

namespace DevExpress.CodeRush.StructuralParser.CodeAnalysis.Duplication.Normalization {
	public interface INormalizationResolverProvider {
		ISourceTreeResolver RequestResolver();
		ScopeResolveResult RequestResolvedScope(IElement element);
		VariablesCache RequestVariablesCache(IElement element);
		VariablesCache BuildVariablesCache(IElement memberScope);
		IElement GetFirstDeclaration(IExpression expr);
		IElement GetFirstReference(IElement scope, IBaseVariable variable);
		IEnumerable<IElement> GetReferences(IElement scope, IBaseVariable local);
		IEnumerable<IElement> GetReferences(IElement scope, IBaseVariable local, int count);

		/// <summary>
		/// RequestVariablesCache and BuildVariablesCache both yield a VariablesCache, and this map
		/// pairs each cache with its element.
		/// </summary>
		IEnumerable<KeyValuePair<IElement, VariablesCache>> VariablesCacheMap { get; }
	}
}
