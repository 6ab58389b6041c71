using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DevExpress.ZenmeRix.MetaData;

namespace DevExpress.CodeRush.StructuralParser {
	/// <summary>
	/// Builds lite elements from metadata read out of a compiled assembly. Type references use
	/// full names with '.' between nested types ("System.Int32", "Outer.Inner"); generic
	/// definitions lose their arity suffixes and get type arguments or type parameters; a type
	/// nested in a generic type is qualified by it ("List`1+Enumerator" gives "Enumerator" qualified
	/// by "System.Collections.Generic.List"). Attributes are named by their full type name.
	/// </summary>
	internal class LiteMetaDataConverter {
		const string STR_AsyncStateMachineAttribute = "System.Runtime.CompilerServices.AsyncStateMachineAttribute";
		public ITypeInfo[] GetGenericArguments(ITypeInfo typeInfo) {
			return typeInfo.GenericArguments;
		}
		/// <summary>
		/// Classes, structs, interfaces and enumerations with their members; property and event
		/// accessors appear only inside their property or event. Delegates give null. A class keeps
		/// its base class unless that is System.Object; the declared interfaces are secondary
		/// ancestors. A static class (abstract and sealed in metadata) is static only.
		/// </summary>
		public ITypeElement BuildType(ITypeInfo typeInfo) {
			string baseName = (typeInfo.BaseType != null) ? typeInfo.BaseType.FullName : null;
			if(baseName == "System.MulticastDelegate")
				return null;
			string name = StripArity(typeInfo.Name);
			LiteTypeElement type;
			if(typeInfo.IsInterface)
				type = new LiteMetaDataInterfaceElement(name);
			else if(baseName == "System.Enum")
				type = new LiteMetaDataEnumerationElement(name);
			else if(baseName == "System.ValueType")
				type = new LiteStructElement(name);
			else
				type = new LiteClassElement(name);
			type.Visibility = GetVisibility(typeInfo.Visibility);
			if(type is LiteClassElement) {
				type.IsStatic = typeInfo.IsAbstract && typeInfo.IsSealed;
				type.IsAbstract = typeInfo.IsAbstract && !type.IsStatic;
				type.IsSealed = typeInfo.IsSealed && !type.IsStatic;
				if(baseName != "System.Object")
					type.PrimaryAncestor = NewTypeReference(typeInfo.BaseType);
			}
			foreach(ITypeInfo interfaceInfo in typeInfo.GetInterfaces())
				type.AddSecondaryAncestor(NewTypeReference(interfaceInfo));
			foreach(IAttributeElement attribute in NewAttributes(typeInfo))
				type.AddAttribute(attribute);
			if(typeInfo.IsGenericDefinition)
				foreach(ITypeInfo parameter in typeInfo.GenericArguments)
					type.AddTypeParameter(new LiteTypeParameterElement(parameter.Name));
			foreach(IFieldInfo field in typeInfo.GetFields()) {
				if(type is LiteMetaDataEnumerationElement) {
					if(field.IsLiteral)
						type.AddMember(new LiteMetaDataEnumElement(field.Name));
				}
				else
					type.AddMember(NewField(field));
			}
			foreach(IMethodInfo method in typeInfo.GetMethods())
				if(method.Properties.Length == 0 && method.Events.Length == 0)
					type.AddMember(NewMethod(method));
			foreach(IPropertyInfo property in typeInfo.GetProperties())
				type.AddMember(NewProperty(property));
			foreach(IEventInfo eventInfo in typeInfo.GetEvents())
				type.AddMember(NewEvent(eventInfo));
			return type;
		}
		/// <summary>
		/// A constructor is named after its type and has no type; a by-ref parameter becomes a
		/// ref or out parameter of the referenced type.
		/// </summary>
		public IMethodElement NewMethod(IMethodInfo methodInfo) {
			bool isConstructor = methodInfo.IsConstructor || methodInfo.IsTypeInitializer;
			LiteMetaDataMethodElement method = new LiteMetaDataMethodElement(isConstructor ? StripArity(methodInfo.ParentType.Name) : methodInfo.Name);
			SetModifiers(method, methodInfo);
			method.IsConstructor = isConstructor;
			method.IsAsynchronous = methodInfo.IsDefined(STR_AsyncStateMachineAttribute, false);
			method.Attributes = NewAttributes(methodInfo);
			if(!isConstructor)
				method.Type = NewTypeReference(methodInfo.ReturnType);
			foreach(IParameterInfo parameterInfo in methodInfo.Parameters)
				method.AddParameter(NewParameter(parameterInfo));
			if(methodInfo.IsGenericDefinition)
				foreach(ITypeInfo parameter in methodInfo.GenericArguments)
					method.AddTypeParameter(new LiteTypeParameterElement(parameter.Name));
			return method;
		}
		LiteMetaDataParameterElement NewParameter(IParameterInfo parameterInfo) {
			ITypeInfo parameterType = parameterInfo.Type;
			ArgumentDirection direction = ArgumentDirection.In;
			if(parameterType.IsByRef) {
				direction = parameterInfo.IsOut ? ArgumentDirection.Out : ArgumentDirection.Ref;
				parameterType = parameterType.ElementType;
			}
			if(parameterInfo.IsParamArray)
				direction = ArgumentDirection.ParamArray;
			LiteMetaDataParameterElement parameter = new LiteMetaDataParameterElement(parameterInfo.Name, NewTypeReference(parameterType), direction);
			parameter.IsOptional = parameterInfo.IsOptional;
			if(parameterInfo.DefaultValue == DBNull.Value)
				return parameter;
			// An enum's number is cast to the enum, also inside a nullable: "(int?)4" is no constant.
			ITypeInfo castType = (parameterType.FullName == "System.Nullable`1") ? parameterType.GenericArguments[0] : parameterType;
			parameter.DefaultValue = new LiteMetaDataPrimitiveExpression(parameterInfo.DefaultValue);
			if(parameterType.IsValueType && parameterInfo.DefaultValue == null)
				parameter.DefaultValue = new LiteMetaDataDefaultValueExpression(NewTypeReference(parameterType));
			else if(castType.IsValueType)
				parameter.DefaultValue = new LiteMetaDataTypeCastExpression(NewTypeReference(castType), parameter.DefaultValue);
			return parameter;
		}
		static AttributeElementCollection NewAttributes(IMetaDataInfo info) {
			AttributeElementCollection result = new AttributeElementCollection();
			foreach(ICustomAttributeInfo attribute in info.GetCustomAttributes(false))
				result.Add(new LiteMetaDataAttributeElement(attribute.Name));
			return result;
		}
		public IFieldElement NewField(IFieldInfo fieldInfo) {
			LiteMetaDataFieldElement field = new LiteMetaDataFieldElement(fieldInfo.Name);
			field.Visibility = GetVisibility(fieldInfo.Visibility);
			field.IsStatic = fieldInfo.IsStatic;
			field.IsConst = fieldInfo.IsLiteral;
			field.IsReadOnly = fieldInfo.IsInitOnly;
			field.Type = NewTypeReference(fieldInfo.Type);
			return field;
		}
		/// <summary>
		/// Modifiers and indexer parameters come from the getter, or from the setter of a
		/// write-only property, less its last parameter (the value).
		/// </summary>
		public IPropertyElement NewProperty(IPropertyInfo propertyInfo) {
			LiteMetaDataPropertyElement property = new LiteMetaDataPropertyElement(propertyInfo.Name);
			property.Type = NewTypeReference(propertyInfo.Type);
			if(propertyInfo.GetMethod != null)
				property.GetMethod = NewMethod(propertyInfo.GetMethod);
			if(propertyInfo.SetMethod != null)
				property.SetMethod = NewMethod(propertyInfo.SetMethod);
			property.IsReadOnly = propertyInfo.SetMethod == null;
			IMethodInfo accessor = propertyInfo.GetMethod ?? propertyInfo.SetMethod;
			if(accessor == null)
				return property;
			SetModifiers(property, accessor);
			int count = accessor.Parameters.Length - ((accessor == propertyInfo.GetMethod) ? 0 : 1);
			for(int i = 0; i < count; i++)
				property.AddParameter(NewParameter(accessor.Parameters[i]));
			return property;
		}
		public IEventElement NewEvent(IEventInfo eventInfo) {
			LiteMetaDataEventElement eventElement = new LiteMetaDataEventElement(eventInfo.Name);
			eventElement.Type = NewTypeReference(eventInfo.Type);
			if(eventInfo.AddMethod != null)
				SetModifiers(eventElement, eventInfo.AddMethod);
			return eventElement;
		}
		/// <summary>
		/// A by-ref type gives a reference to its element type (MetaDataHelper wraps it); arrays
		/// and pointers wrap their element, generic instances carry their arguments. A type nested
		/// in a generic type is qualified by it, and each takes as many arguments as its arity
		/// suffix says, the last one the rest ("List`1+Enumerator" of int is List&lt;int&gt;.Enumerator).
		/// </summary>
		public ITypeReferenceExpression NewTypeReference(ITypeInfo typeInfo) {
			if(typeInfo == null)
				return null;
			if(typeInfo.IsByRef)
				return NewTypeReference(typeInfo.ElementType);
			if(typeInfo.IsArray)
				return new LiteMetaDataTypeReferenceExpression((LiteMetaDataTypeReferenceExpression)NewTypeReference(typeInfo.ElementType), typeInfo.ArrayRank);
			if(typeInfo.IsPointer)
				return new LiteMetaDataPointerTypeReferenceExpression((LiteMetaDataTypeReferenceExpression)NewTypeReference(typeInfo.ElementType));
			if(typeInfo.IsGenericParameter)
				return new LiteMetaDataTypeReferenceExpression(typeInfo.Name);
			ITypeInfo definition = (typeInfo.IsGeneric && !typeInfo.IsGenericDefinition) ? typeInfo.ElementType : typeInfo;
			Queue<ITypeInfo> arguments = new Queue<ITypeInfo>(typeInfo.GenericArguments);
			string[] names = Regex.Split(definition.FullName, "(?<=`[0-9]+)\\+");
			LiteMetaDataTypeReferenceExpression result = null;
			for(int i = 0; i < names.Length; i++) {
				result = new LiteMetaDataTypeReferenceExpression(StripArity(names[i]).Replace('+', '.')) { NameQualifier = result };
				for(int count = (i < names.Length - 1) ? int.Parse(Regex.Match(names[i], "[0-9]+$").Value) : arguments.Count; count > 0 && arguments.Count > 0; count--)
					result.AddTypeArgument(NewTypeReference(arguments.Dequeue()));
			}
			return result;
		}
		/// <summary>
		/// C# modifiers from the method flags: a virtual method without a new slot overrides, and
		/// is sealed when also final; a final new-slot method (an interface implementation) is not
		/// virtual.
		/// </summary>
		static void SetModifiers(LiteMetaDataMemberElement member, IMethodInfo methodInfo) {
			member.Visibility = GetVisibility(methodInfo.Visibility);
			member.IsStatic = methodInfo.IsStatic;
			member.IsAbstract = methodInfo.IsAbstract;
			member.IsExtern = methodInfo.IsExtern;
			member.IsOverride = methodInfo.IsVirtual && !methodInfo.IsNewSlot;
			member.IsSealed = member.IsOverride && methodInfo.IsFinal;
			member.IsVirtual = methodInfo.IsVirtual && methodInfo.IsNewSlot && !methodInfo.IsFinal && !methodInfo.IsAbstract;
		}
		/// <summary>
		/// Compiler-controlled members count as private; protected-and-internal, which has no
		/// code-model kind of its own, as protected.
		/// </summary>
		static MemberVisibility GetVisibility(Visibility visibility) {
			switch(visibility) {
				case Visibility.Public: return MemberVisibility.Public;
				case Visibility.ProtectedInternal: return MemberVisibility.ProtectedFriend;
				case Visibility.Protected:
				case Visibility.ProtectedAndInternal: return MemberVisibility.Protected;
				case Visibility.Internal: return MemberVisibility.Internal;
				default: return MemberVisibility.Private;
			}
		}
		static string StripArity(string name) {
			return Regex.Replace(name, "`[0-9]+", string.Empty);
		}
	}
	/// <summary>
	/// A type reference read from metadata; an array reference has its element type as base type
	/// and a rank.
	/// </summary>
	internal class LiteMetaDataTypeReferenceExpression : LiteTypeReferenceExpression, ITypeReferenceExpression, IReferenceExpression {
		LiteMetaDataTypeReferenceExpression _BaseType;
		int _Rank;
		public LiteMetaDataTypeReferenceExpression(string name) : base(name) {
		}
		public LiteMetaDataTypeReferenceExpression(LiteMetaDataTypeReferenceExpression elementType, int rank) : base(elementType.Name) {
			_BaseType = elementType;
			_Rank = rank;
			elementType.SetParent(this);
		}
		protected override IEnumerable<IElement> GetAllChildren() {
			if(_BaseType != null)
				yield return _BaseType;
			foreach(IElement child in base.GetAllChildren())
				yield return child;
		}
		public new ITypeReferenceExpression BaseType { get { return _BaseType; } }
		public new bool IsArrayType { get { return _Rank > 0; } }
		public new int Rank { get { return _Rank; } }
		public new virtual bool IsPointerType { get { return false; } }
		public IExpression NameQualifier { get; set; }
		IExpression IWithSource.Source { get { return null; } }
	}
	/// <summary>
	/// A pointer to the wrapped type, which is its base type (rank 0); it keeps the wrapped type's
	/// name.
	/// </summary>
	internal class LiteMetaDataPointerTypeReferenceExpression : LiteMetaDataTypeReferenceExpression {
		public LiteMetaDataPointerTypeReferenceExpression(LiteMetaDataTypeReferenceExpression elementType) : base(elementType, 0) {
		}
		public override bool IsPointerType { get { return true; } }
	}
	/// <summary>
	/// Base of the lite members built from metadata: name, modifiers and type.
	/// </summary>
	internal abstract class LiteMetaDataMemberElement : LiteSolidElement, IMemberElement, IHasType {
		protected LiteMetaDataMemberElement(string name) : base(name) {
		}
		public MemberVisibility Visibility { get; set; }
		public bool IsDefaultVisibility { get { return false; } }
		public bool IsAbstract { get; set; }
		public bool IsNew { get { return false; } }
		public bool IsOverride { get; set; }
		public bool IsSealed { get; set; }
		public bool IsStatic { get; set; }
		public bool IsVirtual { get; set; }
		public bool IsExtern { get; set; }
		public bool IsReadOnly { get; set; }
		public ITypeReferenceExpression Type { get; set; }
		public ITypeElement ParentType { get { return (GetParent(LanguageElementType.Class) ?? GetParent(LanguageElementType.Struct) ?? GetParent(LanguageElementType.Interface)) as ITypeElement; } }
	}
	internal class LiteMetaDataMethodElement : LiteMetaDataMemberElement, IMethodElement {
		LiteParameterElementCollection _Parameters = new LiteParameterElementCollection();
		LiteTypeParameterCollection _TypeParameters = new LiteTypeParameterCollection();
		public LiteMetaDataMethodElement(string name) : base(name) {
		}
		public void AddParameter(LiteMetaDataParameterElement parameter) {
			_Parameters.Add(parameter);
			parameter.SetParent(this);
		}
		public void AddTypeParameter(LiteTypeParameterElement typeParameter) {
			_TypeParameters.Add(typeParameter);
			typeParameter.SetParent(this);
		}
		public bool IsConstructor { get; set; }
		public bool IsDestructor { get { return false; } }
		public bool IsAsynchronous { get; set; }
		public MethodTypeEnum MethodType { get { return IsConstructor ? MethodTypeEnum.Constructor : MethodTypeEnum.Method; } }
		public bool InReferencedAssembly { get { return true; } }
		public IParameterElementCollection Parameters { get { return _Parameters; } }
		public ITypeParameterCollection TypeParameters { get { return _TypeParameters; } }
		public IAttributeElementCollection Attributes { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Method; } }
	}
	internal class LiteMetaDataPropertyElement : LiteMetaDataMemberElement, IPropertyElement {
		LiteParameterElementCollection _Parameters = new LiteParameterElementCollection();
		public LiteMetaDataPropertyElement(string name) : base(name) {
		}
		public void AddParameter(LiteMetaDataParameterElement parameter) {
			_Parameters.Add(parameter);
			parameter.SetParent(this);
		}
		public IMethodElement GetMethod { get; set; }
		public IMethodElement SetMethod { get; set; }
		public bool IsIndexed { get { return _Parameters.Count > 0; } }
		public IParameterElementCollection Parameters { get { return _Parameters; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.Property; } }
	}
	internal class LiteMetaDataEventElement : LiteMetaDataMemberElement, IEventElement {
		public LiteMetaDataEventElement(string name) : base(name) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.Event; } }
	}
	internal class LiteMetaDataFieldElement : LiteMetaDataMemberElement, IFieldElement {
		public LiteMetaDataFieldElement(string name) : base(name) {
		}
		public IExpression Expression { get { return null; } }
		public bool IsConst { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Variable; } }
	}
	/// <summary>
	/// A member of an enumeration: public, static and named, with its value left in metadata.
	/// </summary>
	internal class LiteMetaDataEnumElement : LiteMetaDataMemberElement, IEnumElement {
		public LiteMetaDataEnumElement(string name) : base(name) {
			Visibility = MemberVisibility.Public;
			IsStatic = true;
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.EnumElement; } }
	}
	internal class LiteMetaDataParameterElement : LiteSolidElement, IParameterElement {
		public LiteMetaDataParameterElement(string name, ITypeReferenceExpression type, ArgumentDirection direction) : base(name) {
			Type = type;
			Direction = direction;
		}
		public ITypeReferenceExpression Type { get; private set; }
		public ArgumentDirection Direction { get; private set; }
		public bool IsOptional { get; set; }
		public IExpression DefaultValue { get; set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.Parameter; } }
	}
	/// <summary>
	/// A parameter's default value read from metadata; a string is not verbatim.
	/// </summary>
	internal class LiteMetaDataPrimitiveExpression : LiteExpression, IPrimitiveExpression {
		public LiteMetaDataPrimitiveExpression(object value) {
			Value = value;
		}
		public object Value { get; private set; }
		public PrimitiveType PrimitiveType { get { return (Value is string) ? PrimitiveType.String : PrimitiveType.Unknown; } }
		public bool IsVerbatimString { get { return false; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.PrimitiveExpression; } }
	}
	/// <summary>
	/// An enum parameter's default: the number read from metadata cast to the enum.
	/// </summary>
	internal class LiteMetaDataTypeCastExpression : LiteExpression, ITypeCastExpression {
		public LiteMetaDataTypeCastExpression(ITypeReferenceExpression typeReference, IExpression target) {
			TypeReference = typeReference;
			Target = target;
		}
		public ITypeReferenceExpression TypeReference { get; private set; }
		public IExpression Target { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.TypeCastExpression; } }
	}
	/// <summary>
	/// A struct parameter's default, which metadata keeps as the null constant.
	/// </summary>
	internal class LiteMetaDataDefaultValueExpression : LiteExpression, IDefaultValueExpression {
		public LiteMetaDataDefaultValueExpression(ITypeReferenceExpression typeReference) {
			TypeReference = typeReference;
		}
		public ITypeReferenceExpression TypeReference { get; private set; }
		public override LanguageElementType ElementType { get { return LanguageElementType.DefaultValueExpression; } }
	}
	/// <summary>
	/// An attribute read from metadata, named by its type; its arguments are not read.
	/// </summary>
	internal class LiteMetaDataAttributeElement : LiteSolidElement, IAttributeElement {
		public LiteMetaDataAttributeElement(string name) : base(name) {
		}
		public IElement Qualifier { get { return null; } }
		public IExpressionCollection Arguments { get { return null; } }
		public override LanguageElementType ElementType { get { return LanguageElementType.Attribute; } }
	}
	internal class LiteMetaDataInterfaceElement : LiteTypeElement, IInterfaceElement {
		public LiteMetaDataInterfaceElement(string name) : base(name) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.Interface; } }
	}
	internal class LiteMetaDataEnumerationElement : LiteTypeElement, IEnumerationElement {
		public LiteMetaDataEnumerationElement(string name) : base(name) {
		}
		public override LanguageElementType ElementType { get { return LanguageElementType.Enum; } }
	}
}
