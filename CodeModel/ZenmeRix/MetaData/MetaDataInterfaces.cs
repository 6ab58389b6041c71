using System;
using System.Collections.Generic;
using System.Text;
using DevExpress.ZenmeRix.MetaData.Signatures;
namespace DevExpress.ZenmeRix.MetaData {
	/// <summary>
	/// Member access as stored in the low three bits of method and field flags.
	/// NotReferenceable is the compiler-controlled (private scope) access.
	/// </summary>
	public enum Visibility {
		NotReferenceable,
		Private,
		ProtectedAndInternal,
		Internal,
		Protected,
		ProtectedInternal,
		Public
	}
	public enum DisplayTextOptions {
		None
	}
	public interface IMetaDataInfo {
		string Name { get; }
		void BuildDisplayText(StringBuilder builder, DisplayTextOptions options);
		ICustomAttributeInfo[] GetCustomAttributes(bool inherited);
		bool IsDefined(string attribute, bool inherited);
	}
	public interface IGenericsSupporter {
		bool IsGeneric { get; }
		bool IsGenericDefinition { get; }
		bool HasGenericParameters { get; }
		ITypeInfo[] GenericArguments { get; }
	}
	public interface IMemberInfo : IMetaDataInfo {
		ITypeInfo ParentType { get; }
		bool IsDynamic { get; }
	}
	/// <summary>
	/// A type definition, a type reference or a type built from others in a signature (array,
	/// by-ref, pointer, generic instance, generic parameter). ElementType is the element of an
	/// array, by-ref or pointer type and the generic definition of a generic instance.
	/// </summary>
	public interface ITypeInfo : IMetaDataInfo, IGenericsSupporter {
		string Namespace { get; }
		string FullName { get; }
		bool IsByRef { get; }
		bool IsArray { get; }
		bool IsPointer { get; }
		/// <summary>A struct or enum that the scope defines or a signature names as a value type; false for primitive types.</summary>
		bool IsValueType { get; }
		int ArrayRank { get; }
		ITypeInfo ElementType { get; }
		bool IsGenericParameter { get; }
		bool IsInterface { get; }
		bool IsAbstract { get; }
		bool IsSealed { get; }
		ITypeInfo BaseType { get; }
		ITypeInfo[] GetInterfaces();
		Visibility Visibility { get; }
		IMethodInfo[] GetMethods();
		IFieldInfo[] GetFields();
		IPropertyInfo[] GetProperties();
		IEventInfo[] GetEvents();
	}
	public interface IMethodInfo : IMemberInfo, IGenericsSupporter {
		Visibility Visibility { get; }
		ITypeInfo ReturnType { get; }
		IParameterInfo[] Parameters { get; }
		bool IsExtern { get; }
		bool IsStatic { get; }
		bool IsFinal { get; }
		bool IsVirtual { get; }
		bool IsNewSlot { get; }
		bool IsHideBySig { get; }
		bool IsAbstract { get; }
		bool IsConstructor { get; }
		bool IsTypeInitializer { get; }
		bool IsExtensionMethod { get; }
		ITypeInfo ExtensionType { get; }
		object Token { get; }
		List<IMetaDataSignature> LocalVariables { get; }
		List<Instruction> Instructions { get; }
		List<ExceptionHandlerData> Handlers { get; }
		IPropertyInfo[] Properties { get; }
		bool IsPropertyGetter { get; }
		bool IsPropertySetter { get; }
		IEventInfo[] Events { get; }
		bool IsEventAddOn { get; }
		bool IsEventRemoveOn { get; }
		bool IsEventFire { get; }
		IMethodSignature Signature { get; }
		int CodeRVA { get; }
	}
	public interface IFieldInfo : IMemberInfo {
		ITypeInfo Type { get; }
		bool IsStatic { get; }
		bool IsLiteral { get; }
		bool IsInitOnly { get; }
		Visibility Visibility { get; }
	}
	public interface IPropertyInfo : IMemberInfo {
		ITypeInfo Type { get; }
		IMethodInfo GetMethod { get; }
		IMethodInfo SetMethod { get; }
	}
	public interface IEventInfo : IMemberInfo {
		ITypeInfo Type { get; }
		IMethodInfo AddMethod { get; }
	}
	public interface IParameterInfo {
		string Name { get; }
		ITypeInfo Type { get; }
		bool IsOut { get; }
		bool IsOptional { get; }
		/// <summary>The constant the parameter defaults to; DBNull.Value when it has none.</summary>
		object DefaultValue { get; }
		bool IsParamArray { get; }
	}
	public interface ICustomAttributeInfo {
		/// <summary>Full name of the attribute type, e.g. "System.ObsoleteAttribute".</summary>
		string Name { get; }
	}
	/// <summary>
	/// One type in a signature: a parameter, a return value or a local variable.
	/// </summary>
	public interface IMetaDataSignature {
		ITypeInfo Type { get; }
	}
	/// <summary>
	/// Anything read from one scope by token; the signature reader takes it as the generic
	/// context.
	/// </summary>
	internal interface IMetaDataScopeItem {
		MetaDataScope Scope { get; }
	}
}
namespace DevExpress.ZenmeRix.MetaData.Signatures {
	public interface IParameterSignature : IMetaDataSignature {
	}
	public interface IMethodSignature {
		void BuildDisplayText(StringBuilder builder, DisplayTextOptions options);
	}
}
