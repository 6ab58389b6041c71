/*
 * Wraps an EnvDTE Properties collection so that lookup by name uses a dictionary built once, on
 * the first Item call. Count, Application, DTE, Parent and enumeration go straight to the wrapped
 * collection.
 */
using System.Collections;
using System.Collections.Generic;
using EnvDTE;

namespace DevExpress.CodeRush.StructuralParser {
	internal class PropertiesWrapper : Properties, IEnumerable {
		private Properties _Properties;
		private Dictionary<string, global::EnvDTE.Property> _PropertyMap;
		public PropertiesWrapper(Properties properties) {
			this._Properties = properties;
		}
		/// <summary>
		/// Walks the 1-based items. An item that throws or is null is stored under the empty-string
		/// key, and a later item with the same name overwrites an earlier one.
		/// </summary>
		private Dictionary<string, global::EnvDTE.Property> MapProperties(Properties properties) {
			Dictionary<string, global::EnvDTE.Property> result = new Dictionary<string, global::EnvDTE.Property>();
			if (properties == null)
				return result;
			int propertiesCount = properties.Count;
			for (int i = 1; i <= propertiesCount; i++) {
				string key = null;
				global::EnvDTE.Property value = null;
				try {
					value = properties.Item(i);
					if (value != null)
						key = value.Name;
				}
				catch {
				}
				if (key == null)
					key = string.Empty;
				result[key] = value;
			}
			return result;
		}

		public IEnumerator GetEnumerator() {
			return _Properties.GetEnumerator();
		}
		/// <summary>
		/// A string index is answered only from the map, which gives null when the name is absent.
		/// Any other index goes to the wrapped collection, and an exception there returns null.
		/// </summary>
		public global::EnvDTE.Property Item(object index) {
			if (_PropertyMap == null)
				_PropertyMap = MapProperties(_Properties);
			string key = index as string;
			if (_PropertyMap != null && key != null) {
				global::EnvDTE.Property property;
				if (_PropertyMap.TryGetValue(key, out property))
					return property;
				else
					return null;
			}
			try {
				return _Properties.Item(index);
			}
			catch {
				return null;
			}
		}
		#region EnvDTE.Properties Members
		public object Application {
			get { return _Properties.Application; }
		}
		public int Count {
			get { return _Properties.Count; }
		}
		public global::EnvDTE.DTE DTE {
			get { return _Properties.DTE; }
		}
		public object Parent {
			get { return _Properties.Parent; }
		}
		#endregion
	}
}
