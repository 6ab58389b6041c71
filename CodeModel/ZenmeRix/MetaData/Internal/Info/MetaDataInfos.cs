/*
 * Wraps the System.Reflection.Metadata rows of one scope in type, member, parameter and
 * custom-attribute infos that answer names, flags, generic arguments and attributes. A TypeInfo
 * reads its methods, fields, properties and events on first request and keeps the arrays, so
 * lookups by token return those same info objects. Field and property types are parsed from their
 * signature once and kept, while an event's type is asked of the TypeProvider on each read. Custom
 * attributes go through the scope's ModuleInfo, which keeps one CustomAttributeInfo per token.
 * Types named but not defined here become TypeRefInfo, ConstructedTypeInfo or GenericParamInfo,
 * with defaults from MetaDataTypeBase.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Text;
using DevExpress.ZenmeRix.MetaData;
using DevExpress.ZenmeRix.MetaData.Internal.Rows;
using DevExpress.ZenmeRix.MetaData.Interop;
using DevExpress.ZenmeRix.MetaData.Signatures;
namespace DevExpress.ZenmeRix.MetaData.Internal.Info {
	/// <summary>
	/// A member of a type defined in the scope: method, field, property or event.
	/// </summary>
	internal abstract class MemberInfo : IMemberInfo, IMetaDataScopeItem {
		/// <summary>
		/// IsDynamic matches against this. CustomAttributeInfo names are full type names, so the
		/// namespace has to be part of the string.
		/// </summary>
		protected const string STR_SystemRuntimeCompilerServicesDynamicAttribute = "System.Runtime.CompilerServices.DynamicAttribute";
		private MetaDataScope m_Scope;
		private uint m_Token;
		/// <summary>
		/// The TypeInfo whose member arrays hold this info; Clone makes an info for the same token
		/// bound to another type.
		/// </summary>
		private TypeInfo m_ParentType;
		/// <summary>
		/// The token is the full metadata token with the table byte, as MetadataTokens.GetToken
		/// gives it. TypeInfo.Find compares against this value.
		/// </summary>
		protected MemberInfo(MetaDataScope scope, uint token, TypeInfo type) {
			m_Scope = scope;
			m_Token = token;
			m_ParentType = type;
		}
		protected MemberInfo(MetaDataScope scope, MetaDataTableRow row, TypeInfo type)
			: this(scope, row.Token, type) {
		}
		public MetaDataScope Scope { get { return m_Scope; } }
		public uint Token { get { return m_Token; } }
		public TypeInfo ParentType { get { return m_ParentType; } }
		ITypeInfo IMemberInfo.ParentType { get { return m_ParentType; } }
		/// <summary>
		/// Taken from the scope, so every member of one scope shares a single attribute cache.
		/// </summary>
		public ModuleInfo Module { get { return m_Scope.Module; } }
		/// <summary>Tokens of the member's own CustomAttribute rows.</summary>
		protected abstract List<uint> GetCustomAttributes();
		/// <summary>
		/// Only the member's own attributes are read; inherited is not looked at.
		/// </summary>
		public ICustomAttributeInfo[] GetCustomAttributes(bool inherited) {
			// Each token goes through the module cache, so repeated calls give the same
			// CustomAttributeInfo objects. A member with no attributes gets an empty array.
			return Module.GetCustomAttributes(GetCustomAttributes());
		}
		public bool IsDefined(string attribute, bool inherited) {
			// Compares by exact, case-sensitive full name and stops at the first match. For
			// example, "System.ObsoleteAttribute" can match, but "Obsolete" never does.
			foreach(ICustomAttributeInfo info in GetCustomAttributes(inherited))
				if(info.Name == attribute)
					return true;
			return false;
		}
		public abstract string Name { get; }
		/// <summary>
		/// By default the display text is the bare member name, with no declaring type or
		/// parameters.
		/// </summary>
		public virtual void BuildDisplayText(StringBuilder builder, DisplayTextOptions options) {
			builder.Append(Name);
		}
		/// <summary>
		/// C# emits DynamicAttribute where a member's type is written as dynamic; only the member's
		/// own attributes are checked.
		/// </summary>
		public virtual bool IsDynamic {
			get { return IsDefined(STR_SystemRuntimeCompilerServicesDynamicAttribute, false); }
		}
		/// <summary>
		/// The new info starts empty, so cached values such as a parsed field or property type are
		/// read again for the copy.
		/// </summary>
		internal abstract MemberInfo Clone(TypeInfo type);
		/// <summary>The info of a property or event accessor; null for a nil handle.</summary>
		protected IMethodInfo GetAccessor(MethodDefinitionHandle handle) {
			// The handle becomes a full token, which is searched for in the parent's method array.
			// That array is read on first use. A token that is not among the parent's methods
			// gives null.
			return handle.IsNil ? null : ParentType.GetMethod((uint)MetadataTokens.GetToken(handle));
		}
	}
	/// <summary>
	/// Something read by token that belongs to the module rather than to a type.
	/// </summary>
	internal abstract class ModuleItem : IMetaDataScopeItem {
		private MetaDataScope m_Scope;
		private uint m_Token;
		protected ModuleItem(MetaDataScope scope, uint token, ModuleInfo module) {
			m_Scope = scope;
			m_Token = token;
		}
		protected ModuleItem(MetaDataScope scope, MetaDataTableRow row, ModuleInfo module)
			: this(scope, row.Token, module) {
		}
		public MetaDataScope Scope { get { return m_Scope; } }
		public uint Token { get { return m_Token; } }
		public abstract void BuildDisplayText(StringBuilder builder, DisplayTextOptions options);
		public abstract string Name { get; }
	}
	/// <summary>
	/// A scope-wide cache of custom attribute infos keyed by token. Each info is built on first
	/// request and handed out again afterwards.
	/// </summary>
	internal class ModuleInfo {
		private MetaDataScope m_Scope;
		private Dictionary<uint, CustomAttributeInfo> m_CustomAttributes = new Dictionary<uint, CustomAttributeInfo>();
		public ModuleInfo(MetaDataScope scope) {
			m_Scope = scope;
		}
		public CustomAttributeInfo GetCustomAttribute(uint token) {
			CustomAttributeInfo info;
			// Looking the token up before Add keeps one entry per token, and Add would throw on a
			// duplicate key.
			if(!m_CustomAttributes.TryGetValue(token, out info)) {
				info = new CustomAttributeInfo(m_Scope, token, this);
				m_CustomAttributes.Add(token, info);
			}
			return info;
		}
		public ICustomAttributeInfo[] GetCustomAttributes(List<uint> tokens) {
			// The result keeps the order and count of the tokens. An empty list gives an empty
			// array, and a token listed twice gives the same object twice.
			ICustomAttributeInfo[] result = new ICustomAttributeInfo[tokens.Count];
			for(int i = 0; i < result.Length; i++)
				result[i] = GetCustomAttribute(tokens[i]);
			return result;
		}
	}
	/// <summary>
	/// Named after the type of its constructor, in full, e.g.
	/// "System.Runtime.CompilerServices.ExtensionAttribute".
	/// </summary>
	internal class CustomAttributeInfo : ModuleItem, ICustomAttributeInfo {
		private string m_Name;
		public CustomAttributeInfo(MetaDataScope scope, uint token, ModuleInfo module)
			: base(scope, token, module) {
			MetadataReader reader = scope.Reader;
			// Masking with 0x00FFFFFF drops the table byte and keeps the row number that the
			// handle needs.
			EntityHandle constructor = reader.GetCustomAttribute(MetadataTokens.CustomAttributeHandle((int)(token & 0x00FFFFFF))).Constructor;
			// The constructor is a MethodDef when the attribute type is defined in this scope, and
			// then its declaring type is taken. Otherwise it is a MemberRef, whose Parent names
			// the type.
			EntityHandle type = (constructor.Kind == HandleKind.MethodDefinition)
				? reader.GetMethodDefinition((MethodDefinitionHandle)constructor).GetDeclaringType()
				: reader.GetMemberReference((MemberReferenceHandle)constructor).Parent;
			// The type is resolved with a null context, and only its full name is kept.
			m_Name = scope.TypeProvider.GetType(type, null).FullName;
		}
		public override string Name { get { return m_Name; } }
		public override void BuildDisplayText(StringBuilder builder, DisplayTextOptions options) {
			builder.Append(m_Name);
		}
	}
	/// <summary>
	/// What every kind of type answers when it has nothing of its own to say: a type that is
	/// not defined in the scope has no members read and is taken as visible.
	/// </summary>
	internal abstract class MetaDataTypeBase : ITypeInfo {
		/// <summary>
		/// One shared instance serves every call, since a zero-length array can't be changed.
		/// </summary>
		private static readonly ICustomAttributeInfo[] s_NoAttributes = new ICustomAttributeInfo[0];
		public abstract string Name { get; }
		public virtual string Namespace { get { return null; } }
		public virtual string FullName {
			// For example, Namespace "System" and Name "String" give "System.String", while a null
			// or empty namespace gives the bare name.
			get { return string.IsNullOrEmpty(Namespace) ? Name : Namespace + "." + Name; }
		}
		public virtual void BuildDisplayText(StringBuilder builder, DisplayTextOptions options) {
			builder.Append(Name);
		}
		/// <summary>
		/// Types with no attributes of their own answer an empty array; TypeInfo overrides this to
		/// read its rows.
		/// </summary>
		public virtual ICustomAttributeInfo[] GetCustomAttributes(bool inherited) { return s_NoAttributes; }
		public bool IsDefined(string attribute, bool inherited) {
			foreach(ICustomAttributeInfo info in GetCustomAttributes(inherited))
				if(info.Name == attribute)
					return true;
			return false;
		}
		public virtual bool IsGeneric { get { return false; } }
		public virtual bool IsGenericDefinition { get { return false; } }
		public virtual bool HasGenericParameters { get { return false; } }
		public virtual ITypeInfo[] GenericArguments { get { return MemoryHelper.EmptyTypeArray; } }
		public virtual bool IsByRef { get { return false; } }
		public virtual bool IsArray { get { return false; } }
		public virtual bool IsPointer { get { return false; } }
		public virtual bool IsValueType { get { return false; } }
		public virtual int ArrayRank { get { return 0; } }
		public virtual ITypeInfo ElementType { get { return null; } }
		public virtual bool IsGenericParameter { get { return false; } }
		public virtual bool IsInterface { get { return false; } }
		public virtual bool IsAbstract { get { return false; } }
		public virtual bool IsSealed { get { return false; } }
		public virtual ITypeInfo BaseType { get { return null; } }
		public virtual ITypeInfo[] GetInterfaces() { return MemoryHelper.EmptyTypeArray; }
		public virtual Visibility Visibility { get { return Visibility.Public; } }
		/// <summary>
		/// These defaults return a new empty array on each call, unlike TypeInfo, which keeps its
		/// arrays.
		/// </summary>
		public virtual IMethodInfo[] GetMethods() { return new IMethodInfo[0]; }
		public virtual IFieldInfo[] GetFields() { return new IFieldInfo[0]; }
		public virtual IPropertyInfo[] GetProperties() { return new IPropertyInfo[0]; }
		public virtual IEventInfo[] GetEvents() { return new IEventInfo[0]; }
		/// <summary>Drops the arity suffix, e.g. "List`1" gives "List".</summary>
		protected static string StripArity(string name) {
			// A backquote at index 0 is not treated as a suffix, so "`1" stays "`1".
			// "Dictionary`2" gives "Dictionary".
			int lastIndexOf = name.LastIndexOf('`');
			return (lastIndexOf > 0) ? name.Substring(0, lastIndexOf) : name;
		}
		protected static void BuildArguments(StringBuilder builder, ITypeInfo[] arguments, DisplayTextOptions options) {
			// Each argument writes itself, separated by commas with no spaces, so nested generics
			// recurse. For example, arguments T and U give "<T,U>".
			builder.Append('<');
			for(int i = 0; i < arguments.Length; i++) {
				if(i > 0) builder.Append(',');
				arguments[i].BuildDisplayText(builder, options);
			}
			builder.Append('>');
		}
	}
	/// <summary>
	/// A type defined in the scope (TypeDef row). Members are read on first use, one info per
	/// member token.
	/// </summary>
	internal class TypeInfo : MetaDataTypeBase, IMetaDataScopeItem {
		/// <summary>
		/// Indexed by the value of the visibility bits of TypeAttributes, 0 to 7: NotPublic,
		/// Public, NestedPublic, NestedPrivate, NestedFamily, NestedAssembly, NestedFamANDAssem,
		/// NestedFamORAssem. For example, NestedFamily (4) maps to Protected, so the order must
		/// match those values.
		/// </summary>
		private static readonly Visibility[] s_Visibilities = {
			Visibility.Internal, Visibility.Public, Visibility.Public, Visibility.Private,
			Visibility.Protected, Visibility.Internal, Visibility.ProtectedAndInternal, Visibility.ProtectedInternal };
		private MetaDataScope m_Scope;
		private TypeDefinition m_Definition;
		private GenericParamInfo[] m_GenericArguments;
		private MethodInfo[] m_Methods;
		private FieldInfo[] m_Fields;
		private PropertyInfo[] m_Properties;
		private EventInfo[] m_Events;
		public TypeInfo(MetaDataScope scope, uint token) {
			m_Scope = scope;
			// The mask keeps the TypeDef row number and drops the table byte of the token.
			m_Definition = scope.Reader.GetTypeDefinition(MetadataTokens.TypeDefinitionHandle((int)(token & 0x00FFFFFF)));
		}
		public MetaDataScope Scope { get { return m_Scope; } }
		/// <summary>
		/// Non-null only for a nested type. It is looked up through the scope on each read.
		/// </summary>
		private TypeInfo DeclaringType {
			get {
				TypeDefinitionHandle handle = m_Definition.GetDeclaringType();
				return handle.IsNil ? null : m_Scope.GetType((uint)MetadataTokens.GetToken(handle));
			}
		}
		public override string Name { get { return m_Scope.Reader.GetString(m_Definition.Name); } }
		public override string Namespace {
			// A nested type takes its namespace from its enclosing type, recursively, so the
			// result is the outermost type's namespace.
			get { return (DeclaringType != null) ? DeclaringType.Namespace : m_Scope.Reader.GetString(m_Definition.Namespace); }
		}
		public override string FullName {
			// Nested names join with '+', recursively. For example, Inner inside N.Outer gives
			// "N.Outer+Inner".
			get { return (DeclaringType != null) ? DeclaringType.FullName + "+" + Name : base.FullName; }
		}
		public override void BuildDisplayText(StringBuilder builder, DisplayTextOptions options) {
			if(!IsGeneric) {
				builder.Append(Name);
				return;
			}
			// A generic definition shows its parameter names: "List`1" with parameter T gives
			// "List<T>".
			builder.Append(StripArity(Name));
			BuildArguments(builder, GenericArguments, options);
		}
		public override ICustomAttributeInfo[] GetCustomAttributes(bool inherited) {
			return m_Scope.Module.GetCustomAttributes(MetaDataScope.GetTokens(m_Definition.GetCustomAttributes()));
		}
		public override ITypeInfo[] GenericArguments {
			get {
				if(m_GenericArguments == null) {
					// Read once and kept. There is one GenericParamInfo per GenericParam row of
					// this type, in row order.
					GenericParameterHandleCollection handles = m_Definition.GetGenericParameters();
					GenericParamInfo[] arguments = new GenericParamInfo[handles.Count];
					for(int i = 0; i < arguments.Length; i++)
						arguments[i] = new GenericParamInfo(m_Scope, (uint)MetadataTokens.GetToken(handles[i]), m_Scope.Module);
					m_GenericArguments = arguments;
				}
				return m_GenericArguments;
			}
		}
		/// <summary>
		/// A TypeInfo always stands for a definition, so having generic parameters makes it
		/// generic, a generic definition and open at once.
		/// </summary>
		public override bool IsGeneric { get { return GenericArguments.Length > 0; } }
		public override bool IsGenericDefinition { get { return IsGeneric; } }
		public override bool HasGenericParameters { get { return IsGeneric; } }
		public override bool IsInterface {
			get { return (m_Definition.Attributes & TypeAttributes.Interface) != 0; }
		}
		public override bool IsAbstract {
			get { return (m_Definition.Attributes & TypeAttributes.Abstract) != 0; }
		}
		public override bool IsSealed {
			get { return (m_Definition.Attributes & TypeAttributes.Sealed) != 0; }
		}
		public override ITypeInfo BaseType {
			// The TypeInfo itself is passed as the context for resolving the base handle.
			get { return m_Definition.BaseType.IsNil ? null : m_Scope.TypeProvider.GetType(m_Definition.BaseType, this); }
		}
		public override bool IsValueType {
			// Structs derive from System.ValueType and enums from System.Enum. System.Enum itself
			// derives from ValueType but is a class, so it is excluded. For example, a struct
			// Point gives true, while System.Enum gives false.
			get { return (BaseType != null) && (BaseType.FullName == "System.ValueType" || BaseType.FullName == "System.Enum") && FullName != "System.Enum"; }
		}
		/// <summary>The interfaces the type declares it implements (InterfaceImpl rows).</summary>
		public override ITypeInfo[] GetInterfaces() {
			// Not cached: each call builds a new list and asks the TypeProvider again.
			List<ITypeInfo> interfaces = new List<ITypeInfo>();
			foreach(InterfaceImplementationHandle handle in m_Definition.GetInterfaceImplementations())
				interfaces.Add(m_Scope.TypeProvider.GetType(m_Scope.Reader.GetInterfaceImplementation(handle).Interface, this));
			return interfaces.ToArray();
		}
		public override Visibility Visibility {
			get { return s_Visibilities[(int)(m_Definition.Attributes & TypeAttributes.VisibilityMask)]; }
		}
		public override IMethodInfo[] GetMethods() {
			// Built on the first call and kept, so later calls and GetMethod see the same objects.
			// Methods are made through MethodInfo.New, not a constructor.
			if(m_Methods == null) {
				List<MethodInfo> methods = new List<MethodInfo>();
				foreach(MethodDefinitionHandle handle in m_Definition.GetMethods())
					methods.Add(MethodInfo.New(m_Scope, (uint)MetadataTokens.GetToken(handle), this));
				m_Methods = methods.ToArray();
			}
			return m_Methods;
		}
		public override IFieldInfo[] GetFields() {
			if(m_Fields == null) {
				List<FieldInfo> fields = new List<FieldInfo>();
				foreach(FieldDefinitionHandle handle in m_Definition.GetFields())
					fields.Add(new FieldInfo(m_Scope, (uint)MetadataTokens.GetToken(handle), this));
				m_Fields = fields.ToArray();
			}
			return m_Fields;
		}
		public override IPropertyInfo[] GetProperties() {
			if(m_Properties == null) {
				List<PropertyInfo> properties = new List<PropertyInfo>();
				foreach(PropertyDefinitionHandle handle in m_Definition.GetProperties())
					properties.Add(new PropertyInfo(m_Scope, (uint)MetadataTokens.GetToken(handle), this));
				m_Properties = properties.ToArray();
			}
			return m_Properties;
		}
		public override IEventInfo[] GetEvents() {
			if(m_Events == null) {
				List<EventInfo> events = new List<EventInfo>();
				foreach(EventDefinitionHandle handle in m_Definition.GetEvents())
					events.Add(new EventInfo(m_Scope, (uint)MetadataTokens.GetToken(handle), this));
				m_Events = events.ToArray();
			}
			return m_Events;
		}
		/// <summary>The methods, fields, properties and events below are null for a token of another type.</summary>
		public MethodInfo GetMethod(uint token) {
			// Filling m_Methods first matters, since Find would otherwise be given null. The
			// search is linear.
			GetMethods();
			return (MethodInfo)Find(m_Methods, token);
		}
		public FieldInfo GetField(uint token) {
			GetFields();
			return (FieldInfo)Find(m_Fields, token);
		}
		public PropertyInfo GetProperty(uint token) {
			GetProperties();
			return (PropertyInfo)Find(m_Properties, token);
		}
		public EventInfo GetEvent(uint token) {
			GetEvents();
			return (EventInfo)Find(m_Events, token);
		}
		/// <summary>
		/// Compares full tokens and returns the first match, or null when there is none.
		/// </summary>
		private static MemberInfo Find(MemberInfo[] members, uint token) {
			foreach(MemberInfo member in members)
				if(member.Token == token)
					return member;
			return null;
		}
	}
	/// <summary>
	/// A type named by a TypeRef row, or a primitive type named in a signature; its members live
	/// in another scope and are not read.
	/// </summary>
	internal class TypeRefInfo : MetaDataTypeBase {
		private string m_Namespace;
		private string m_Name;
		private ITypeInfo m_DeclaringType;
		private bool m_IsValueType;
		public TypeRefInfo(string nameSpace, string name, ITypeInfo declaringType) {
			m_Namespace = nameSpace;
			m_Name = name;
			m_DeclaringType = declaringType;
		}
		public override string Name { get { return m_Name; } }
		/// <summary>
		/// For a nested reference, the namespace and full name come from the declaring type, as in
		/// TypeInfo.
		/// </summary>
		public override string Namespace { get { return (m_DeclaringType != null) ? m_DeclaringType.Namespace : m_Namespace; } }
		public override string FullName {
			get { return (m_DeclaringType != null) ? m_DeclaringType.FullName + "+" + m_Name : base.FullName; }
		}
		/// <summary>
		/// False until SetValueType is called, and never reset after that.
		/// </summary>
		public override bool IsValueType { get { return m_IsValueType; } }
		/// <summary>Called for each signature that names the type as a value type rather than a class.</summary>
		public void SetValueType() {
			m_IsValueType = true;
		}
	}
	internal enum ConstructedTypeKind {
		Array,
		ByRef,
		Pointer,
		GenericInstance
	}
	/// <summary>
	/// A type built in a signature from another: an array, by-ref or pointer type of its element,
	/// or a generic type definition with arguments.
	/// </summary>
	internal class ConstructedTypeInfo : MetaDataTypeBase {
		private ConstructedTypeKind m_Kind;
		private ITypeInfo m_ElementType;
		private int m_Rank;
		private ITypeInfo[] m_Arguments;
		public ConstructedTypeInfo(ConstructedTypeKind kind, ITypeInfo elementType, int rank, ITypeInfo[] arguments) {
			m_Kind = kind;
			m_ElementType = elementType;
			m_Rank = rank;
			m_Arguments = arguments;
		}
		private string Suffix {
			get {
				switch(m_Kind) {
					// A rank of 1 gives "[]" and a rank of 3 gives "[,,]". Arrays need a rank of
					// at least 1, since a repeat count of -1 makes new string throw.
					case ConstructedTypeKind.Array: return "[" + new string(',', m_Rank - 1) + "]";
					case ConstructedTypeKind.ByRef: return "&";
					case ConstructedTypeKind.Pointer: return "*";
					default: return string.Empty;
				}
			}
		}
		/// <summary>
		/// For example, element System.Int32 with rank 1 gives Name "Int32[]" and FullName
		/// "System.Int32[]". A generic instance adds no suffix, so its name is the definition's,
		/// such as "List`1".
		/// </summary>
		public override string Name { get { return m_ElementType.Name + Suffix; } }
		public override string Namespace { get { return m_ElementType.Namespace; } }
		public override string FullName { get { return m_ElementType.FullName + Suffix; } }
		public override void BuildDisplayText(StringBuilder builder, DisplayTextOptions options) {
			if(m_Kind != ConstructedTypeKind.GenericInstance) {
				m_ElementType.BuildDisplayText(builder, options);
				builder.Append(Suffix);
				return;
			}
			// A generic instance shows the definition's name without arity, plus its arguments.
			// For example, List`1 over T gives "List<T>".
			builder.Append(StripArity(m_ElementType.Name));
			BuildArguments(builder, m_Arguments, options);
		}
		public override ITypeInfo ElementType { get { return m_ElementType; } }
		public override bool IsArray { get { return m_Kind == ConstructedTypeKind.Array; } }
		public override int ArrayRank { get { return m_Rank; } }
		public override bool IsByRef { get { return m_Kind == ConstructedTypeKind.ByRef; } }
		public override bool IsPointer { get { return m_Kind == ConstructedTypeKind.Pointer; } }
		/// <summary>
		/// Arrays, by-refs and pointers are never value types here. A generic instance is one when
		/// its definition is.
		/// </summary>
		public override bool IsValueType { get { return IsGeneric && m_ElementType.IsValueType; } }
		public override bool IsGeneric { get { return m_Kind == ConstructedTypeKind.GenericInstance; } }
		public override ITypeInfo[] GenericArguments { get { return IsGeneric ? m_Arguments : MemoryHelper.EmptyTypeArray; } }
		/// <summary>
		/// A non-generic construct asks its element, and a generic instance asks only its
		/// arguments. For example, List`1 over T gives true, but List`1 over Int32 gives false,
		/// even though the definition has parameters.
		/// </summary>
		public override bool HasGenericParameters {
			get {
				if(!IsGeneric && m_ElementType.HasGenericParameters)
					return true;
				foreach(ITypeInfo argument in GenericArguments)
					if(argument.HasGenericParameters)
						return true;
				return false;
			}
		}
		public override Visibility Visibility { get { return m_ElementType.Visibility; } }
	}
	/// <summary>
	/// A generic parameter of a type or method (GenericParam row), e.g. the T of List`1.
	/// </summary>
	internal class GenericParamInfo : MetaDataTypeBase {
		private string m_Name;
		public GenericParamInfo(MetaDataScope scope, uint token, ModuleInfo module) {
			// The name is read once, at construction, from the masked GenericParam row.
			m_Name = scope.Reader.GetString(scope.Reader.GetGenericParameter(MetadataTokens.GenericParameterHandle((int)(token & 0x00FFFFFF))).Name);
		}
		public override string Name { get { return m_Name; } }
		public override bool IsGenericParameter { get { return true; } }
		/// <summary>
		/// A generic parameter is open by itself, so this is always true.
		/// </summary>
		public override bool HasGenericParameters { get { return true; } }
	}
	/// <summary>
	/// A parameter as the method signature gives it; the Param row token, when the method has
	/// one for it, adds the name.
	/// </summary>
	internal class ParameterInfo : IParameterInfo {
		private MetaDataScope m_Scope;
		private MethodInfo m_Method;
		private IParameterSignature m_Signature;
		/// <summary>
		/// Stays 0 until SetParamToken is called; 0 means the method has no Param row for this
		/// parameter.
		/// </summary>
		private uint m_Token;
		public ParameterInfo(MetaDataScope scope, MethodInfo method, IParameterSignature signature) {
			m_Scope = scope;
			m_Method = method;
			m_Signature = signature;
		}
		public void SetParamToken(uint token) {
			m_Token = token;
		}
		/// <summary>The Param row; read only where m_Token is set.</summary>
		private MetaDataParamRow Row {
			// Reading the row assumes m_Token is non-zero, which every caller below checks first.
			get { return (MetaDataParamRow)m_Scope.FindRowByToken(m_Token); }
		}
		/// <summary>Empty for a parameter without a Param row.</summary>
		public string Name {
			// Without a Param row, a parameter has an empty name, is neither out nor optional, and
			// has DBNull.Value as its default.
			get { return (m_Token == 0) ? string.Empty : Row.Name; }
		}
		public ITypeInfo Type { get { return m_Signature.Type; } }
		public bool IsOut {
			get { return (m_Token != 0) && ((Row.Flags & ParameterAttributes.Out) != 0); }
		}
		public bool IsOptional {
			get { return (m_Token != 0) && ((Row.Flags & ParameterAttributes.Optional) != 0); }
		}
		public object DefaultValue {
			get { return (m_Token == 0) ? DBNull.Value : Row.DefaultValue; }
		}
		/// <summary>A params array: its Param row has the ParamArray attribute.</summary>
		public bool IsParamArray {
			get {
				if(m_Token == 0)
					return false;
				// The Param row's attribute tokens go through the module cache and are matched by
				// full name.
				foreach(ICustomAttributeInfo attribute in m_Scope.Module.GetCustomAttributes(Row.CustomAttributes))
					if(attribute.Name == "System.ParamArrayAttribute")
						return true;
				return false;
			}
		}
	}
	internal class FieldInfo : MemberInfo, IFieldInfo {
		private FieldDefinition m_Definition;
		private ITypeInfo m_Type;
		public FieldInfo(MetaDataScope scope, uint token, TypeInfo type)
			: base(scope, token, type) {
			// The mask keeps the Field row number for the handle.
			m_Definition = scope.Reader.GetFieldDefinition(MetadataTokens.FieldDefinitionHandle((int)(token & 0x00FFFFFF)));
		}
		protected override List<uint> GetCustomAttributes() {
			return MetaDataScope.GetTokens(m_Definition.GetCustomAttributes());
		}
		internal override MemberInfo Clone(TypeInfo type) {
			return new FieldInfo(Scope, Token, type);
		}
		public override string Name { get { return Scope.Reader.GetString(m_Definition.Name); } }
		public ITypeInfo Type {
			get {
				if(m_Type == null) {
					Signatures.SignatureParser parser = Signatures.SignatureParser.New(new MetaDataBlob(Scope, m_Definition.Signature));
					// The signature blob is parsed only on the first read. The parser from New is
					// passed to Release once the type has been read.
					m_Type = parser.ReadFieldSig(this);
					Signatures.SignatureParser.Release(parser);
				}
				return m_Type;
			}
		}
		public bool IsStatic { get { return (m_Definition.Attributes & FieldAttributes.Static) != 0; } }
		public bool IsLiteral { get { return (m_Definition.Attributes & FieldAttributes.Literal) != 0; } }
		public bool IsInitOnly { get { return (m_Definition.Attributes & FieldAttributes.InitOnly) != 0; } }
		/// <summary>
		/// Field access bits use the same values as method access bits, so the method helper maps
		/// them.
		/// </summary>
		public Visibility Visibility { get { return CorMethodAttr.GetVisibility((uint)m_Definition.Attributes); } }
	}
	internal class PropertyInfo : MemberInfo, IPropertyInfo {
		private PropertyDefinition m_Definition;
		private ITypeInfo m_Type;
		public PropertyInfo(MetaDataScope scope, uint token, TypeInfo type)
			: base(scope, token, type) {
			m_Definition = scope.Reader.GetPropertyDefinition(MetadataTokens.PropertyDefinitionHandle((int)(token & 0x00FFFFFF)));
		}
		protected override List<uint> GetCustomAttributes() {
			return MetaDataScope.GetTokens(m_Definition.GetCustomAttributes());
		}
		internal override MemberInfo Clone(TypeInfo type) {
			return new PropertyInfo(Scope, Token, type);
		}
		public override string Name { get { return Scope.Reader.GetString(m_Definition.Name); } }
		public ITypeInfo Type {
			get {
				if(m_Type == null) {
					Signatures.SignatureParser parser = Signatures.SignatureParser.New(new MetaDataBlob(Scope, m_Definition.Signature));
					// A property signature has the shape of a method signature, so the property's
					// type is its return type.
					m_Type = parser.ReadMethodSig(this).ReturnType.Type;
					Signatures.SignatureParser.Release(parser);
				}
				return m_Type;
			}
		}
		/// <summary>
		/// Accessors are looked up on each read and give null when the property lacks one.
		/// </summary>
		public IMethodInfo GetMethod { get { return GetAccessor(m_Definition.GetAccessors().Getter); } }
		public IMethodInfo SetMethod { get { return GetAccessor(m_Definition.GetAccessors().Setter); } }
	}
	internal class EventInfo : MemberInfo, IEventInfo {
		private EventDefinition m_Definition;
		public EventInfo(MetaDataScope scope, uint token, TypeInfo type)
			: base(scope, token, type) {
			m_Definition = scope.Reader.GetEventDefinition(MetadataTokens.EventDefinitionHandle((int)(token & 0x00FFFFFF)));
		}
		protected override List<uint> GetCustomAttributes() {
			return MetaDataScope.GetTokens(m_Definition.GetCustomAttributes());
		}
		internal override MemberInfo Clone(TypeInfo type) {
			return new EventInfo(Scope, Token, type);
		}
		public override string Name { get { return Scope.Reader.GetString(m_Definition.Name); } }
		/// <summary>
		/// Not cached: each read resolves the event's type handle again, with this event as
		/// context.
		/// </summary>
		public ITypeInfo Type { get { return Scope.TypeProvider.GetType(m_Definition.Type, this); } }
		public IMethodInfo AddMethod { get { return GetAccessor(m_Definition.GetAccessors().Adder); } }
	}
}
