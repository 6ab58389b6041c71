using System;
using System.Reflection;

namespace DevExpress.CodeRush.Core
{
	/// <summary>
	/// A class that is known by name before it is loaded: a proxy has no Type until SetRealType
	/// gives it one.
	/// </summary>
	public abstract class LoadOnDemandType
	{
		private Type _RealType;

		protected LoadOnDemandType()
		{
		}
		protected LoadOnDemandType(Type type)
		{
			_RealType = type;
		}

		/// <summary>
		/// Calls a public or non-public static method without parameters; a type without such a
		/// method gives null.
		/// </summary>
		protected static object CallStaticMethod(Type type, string methodName)
		{
			MethodInfo method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy, null, Type.EmptyTypes, null);
			if (method == null)
				return null;
			return method.Invoke(null, null);
		}

		public bool IsProxy()
		{
			return _RealType == null;
		}
		public void SetRealType(Type type)
		{
			_RealType = type;
		}

		public Type RealType { get { return _RealType; } }
		protected abstract string ClassName { get; }
		protected abstract Common.DemandType DemandType { get; }
		protected abstract string UniqueID { get; }
	}
}
