/*
 * Translates fully qualified Windows Runtime type names into the CLR type names they are projected
 * to, using one fixed lookup table built in the constructor. IsProjectedType and ProjectType both
 * read that table: the first says whether a name has an entry, and the second returns the mapped
 * name or null. Names are in metadata form, with a backtick and the generic parameter count. So
 * "Windows.Foundation.Collections.IVector`1" maps to "System.Collections.Generic.IList`1", while
 * "Windows.Foundation.Collections.IVector" finds nothing. The table is never changed after
 * construction.
 */
using System;
using System.Collections.Generic;

namespace DevExpress.CodeRush.StructuralParser {
	internal class DefaultLiteMetaTypeProjection : IMetaDataTypeProjection {
		/// <summary>
		/// Keys are Windows Runtime names and values are CLR names; lookups use the default string
		/// comparer, so they are exact and case-sensitive.
		/// </summary>
		Dictionary<string, string> _WinRT2CLR;
		public DefaultLiteMetaTypeProjection() {
			// Each key is added with Add, which throws ArgumentException on a repeated key, so a
			// duplicate entry here makes construction fail.
			_WinRT2CLR = new Dictionary<string, string>();
			_WinRT2CLR.Add("Windows.Foundation.Metadata.AttributeUsageAttribute", "System.AttributeUsageAttribute");
			_WinRT2CLR.Add("Windows.Foundation.Metadata.AttributeTargets", "System.AttributeTargets");
			// Some entries map a name to itself, so these types still count as projected and
			// ProjectType returns the same name rather than null.
			_WinRT2CLR.Add("Windows.UI.Color", "Windows.UI.Color");
			// A target need not share the source's name or namespace: here the Windows Runtime
			// DateTime maps to System.DateTimeOffset.
			_WinRT2CLR.Add("Windows.Foundation.DateTime", "System.DateTimeOffset");
			_WinRT2CLR.Add("Windows.Foundation.EventHandler`1", "System.EventHandler`1");
			_WinRT2CLR.Add("Windows.Foundation.EventRegistrationToken", "System.Runtime.InteropServices.WindowsRuntime.EventRegistrationToken");
			_WinRT2CLR.Add("Windows.Foundation.HResult", "System.Exception");
			// Generic types keep their arity suffix on both sides, so the arity must match for the
			// lookup to succeed.
			_WinRT2CLR.Add("Windows.Foundation.IReference`1", "System.Nullable`1");
			_WinRT2CLR.Add("Windows.Foundation.Point", "Windows.Foundation.Point");
			_WinRT2CLR.Add("Windows.Foundation.Rect", "Windows.Foundation.Rect");
			_WinRT2CLR.Add("Windows.Foundation.Size", "Windows.Foundation.Size");
			_WinRT2CLR.Add("Windows.Foundation.TimeSpan", "System.TimeSpan");
			_WinRT2CLR.Add("Windows.Foundation.Uri", "System.Uri");
			_WinRT2CLR.Add("Windows.Foundation.IClosable", "System.IDisposable");
			_WinRT2CLR.Add("Windows.Foundation.Collections.IIterable`1", "System.Collections.Generic.IEnumerable`1");
			_WinRT2CLR.Add("Windows.Foundation.Collections.IVector`1", "System.Collections.Generic.IList`1");
			_WinRT2CLR.Add("Windows.Foundation.Collections.IVectorView`1", "System.Collections.Generic.IReadOnlyList`1");
			_WinRT2CLR.Add("Windows.Foundation.Collections.IMap`2", "System.Collections.Generic.IDictionary`2");
			_WinRT2CLR.Add("Windows.Foundation.Collections.IMapView`2", "System.Collections.Generic.IReadOnlyDictionary`2");
			_WinRT2CLR.Add("Windows.Foundation.Collections.IKeyValuePair`2", "System.Collections.Generic.KeyValuePair`2");
			_WinRT2CLR.Add("Windows.UI.Xaml.Input.ICommand", "Windows.UI.Xaml.Input.ICommand");
			_WinRT2CLR.Add("Windows.UI.Xaml.Interop.IBindableIterable", "System.Collections.IEnumerable");
			_WinRT2CLR.Add("Windows.UI.Xaml.Interop.IBindableVector", "System.Collections.IList");
			_WinRT2CLR.Add("Windows.UI.Xaml.Interop.INotifyCollectionChanged", "System.Collections.Specialized.INotifyCollectionChanged");
			_WinRT2CLR.Add("Windows.UI.Xaml.Interop.NotifyCollectionChangedEventHandler", "System.Collections.Specialized.NotifyCollectionChangedEventHandler");
			_WinRT2CLR.Add("Windows.UI.Xaml.Interop.NotifyCollectionChangedEventArgs", "System.Collections.Specialized.NotifyCollectionChangedEventArgs");
			_WinRT2CLR.Add("Windows.UI.Xaml.Interop.NotifyCollectionChangedAction", "System.Collections.Specialized.NotifyCollectionChangedAction");
			_WinRT2CLR.Add("Windows.UI.Xaml.Data.INotifyPropertyChanged", "System.ComponentModel.INotifyPropertyChanged");
			_WinRT2CLR.Add("Windows.UI.Xaml.Data.PropertyChangedEventHandler", "System.ComponentModel.PropertyChangedEventHandler");
			_WinRT2CLR.Add("Windows.UI.Xaml.Data.PropertyChangedEventArgs", "System.ComponentModel.PropertyChangedEventArgs");
			_WinRT2CLR.Add("Windows.UI.Xaml.CornerRadius", "Windows.UI.Xaml.CornerRadius");
			_WinRT2CLR.Add("Windows.UI.Xaml.Duration", "Windows.UI.Xaml.Duration");
			_WinRT2CLR.Add("Windows.UI.Xaml.DurationType", "Windows.UI.Xaml.DurationType");
			_WinRT2CLR.Add("Windows.UI.Xaml.GridLength", "Windows.UI.Xaml.GridLength");
			_WinRT2CLR.Add("Windows.UI.Xaml.GridUnitType", "Windows.UI.Xaml.GridUnitType");
			_WinRT2CLR.Add("Windows.UI.Xaml.Thickness", "Windows.UI.Xaml.Thickness");
			_WinRT2CLR.Add("Windows.UI.Xaml.Interop.TypeName", "System.Type");
			_WinRT2CLR.Add("Windows.UI.Xaml.Controls.Primitives.GeneratorPosition", "Windows.UI.Xaml.Controls.Primitives.GeneratorPosition");
			_WinRT2CLR.Add("Windows.UI.Xaml.Media.Matrix", "Windows.UI.Xaml.Media.Matrix");
			_WinRT2CLR.Add("Windows.UI.Xaml.Media.Animation.KeyTime", "Windows.UI.Xaml.Media.Animation.KeyTime");
			_WinRT2CLR.Add("Windows.UI.Xaml.Media.Animation.RepeatBehavior", "Windows.UI.Xaml.Media.Animation.RepeatBehavior");
			_WinRT2CLR.Add("Windows.UI.Xaml.Media.Animation.RepeatBehaviorType", "Windows.UI.Xaml.Media.Animation.RepeatBehaviorType");
			_WinRT2CLR.Add("Windows.UI.Xaml.Media.Media3D.Matrix3D", "Windows.UI.Xaml.Media.Media3D.Matrix3D");
		}
		public bool IsProjectedType(string fullName) {
			// Null or empty names are reported as not projected and never reach ContainsKey, which
			// throws on a null key.
			if(string.IsNullOrEmpty(fullName)) return false;
			return _WinRT2CLR.ContainsKey(fullName);
		}
		public string ProjectType(string fullName) {
			// Null or empty input returns null, the same result as a name with no entry, so
			// callers cannot tell the two cases apart.
			if(string.IsNullOrEmpty(fullName)) return null;
			string clrName;
			// For example, "Windows.Foundation.IClosable" returns "System.IDisposable"; a name not
			// in the table falls through to null.
			if(_WinRT2CLR.TryGetValue(fullName, out clrName))return clrName;
			return null;
		}
	}
}
