/*
 * Holds lite elements and exposes them as an IElementCollection or an IElement sequence, reporting
 * its kind as Lite.
 */
using System.Collections.ObjectModel;
namespace DevExpress.CodeRush.StructuralParser {
	internal class LiteElementCollection : Collection<LiteElement>, ISerializableCollection {
		public IElementCollection ToIElementCollection() {
			IElementCollection result = new IElementCollection();
			result.AddRange(this);
			return result;
		}
		/// <summary>
		/// Each conversion builds a new IElementCollection; converting a null collection throws
		/// NullReferenceException.
		/// </summary>
		public static implicit operator IElementCollection(LiteElementCollection collection) {
			return collection.ToIElementCollection();
		}
		public global::System.Collections.Generic.IEnumerable<IElement> GetEnumerable() {
			foreach(IElement element in this)
				yield return element;
		}

		public CollectionType CollectionType { get { return CollectionType.Lite; } }
	}//LiteElementCollection
}
