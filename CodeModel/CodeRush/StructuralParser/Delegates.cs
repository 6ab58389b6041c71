/*
 * Delegate types for lambda activation, decisions on releasing cached members, metadata element
 * callbacks and reference-found events.
 */
namespace DevExpress.CodeRush.StructuralParser {
	internal delegate IAnonymousMethodExpression LambdaActivator(IAnonymousMethodExpression lambda, IDelegateElement delegateElement);

	/// <summary>
	/// Receives the cached type, its priority and a long current time, and the bool result decides
	/// whether to release.
	/// </summary>
	public delegate bool MembersReleaseCriteria(ICachedMemberType type, IPriority priority, long currentTime);

	public delegate void MetaDataElementFunc<T>(T element);

	public delegate void ReferenceFoundEventHandler(object sender, IElement reference);
}
