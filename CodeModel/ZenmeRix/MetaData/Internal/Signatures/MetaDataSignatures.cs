using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Text;
using DevExpress.ZenmeRix.MetaData;
using DevExpress.ZenmeRix.MetaData.Internal.Info;
using DevExpress.ZenmeRix.MetaData.Signatures;
namespace DevExpress.ZenmeRix.MetaData.Internal.Signatures {
	/// <summary>
	/// One type of a signature: a parameter, the return value or a local variable.
	/// </summary>
	internal class ParamSig : IParameterSignature {
		private ITypeInfo m_Type;
		public ParamSig(ITypeInfo type) {
			m_Type = type;
		}
		public ITypeInfo Type { get { return m_Type; } }
	}
	internal class MethodSig : IMethodSignature {
		private ParamSig m_ReturnType;
		private IParameterSignature[] m_Parameters;
		public MethodSig(MethodSignature<ITypeInfo> signature) {
			m_ReturnType = new ParamSig(signature.ReturnType);
			m_Parameters = new IParameterSignature[signature.ParameterTypes.Length];
			for(int i = 0; i < m_Parameters.Length; i++)
				m_Parameters[i] = new ParamSig(signature.ParameterTypes[i]);
		}
		public ParamSig ReturnType { get { return m_ReturnType; } }
		public IParameterSignature[] Parameters { get { return m_Parameters; } }
		/// <summary>
		/// The parameter types in parentheses, e.g. "(Int32,List<T>)".
		/// </summary>
		public void BuildDisplayText(StringBuilder builder, DisplayTextOptions options) {
			builder.Append('(');
			for(int i = 0; i < m_Parameters.Length; i++) {
				if(i > 0) builder.Append(',');
				m_Parameters[i].Type.BuildDisplayText(builder, options);
			}
			builder.Append(')');
		}
	}
	internal class LocalVarSig {
		public readonly IMetaDataSignature[] Vars;
		public LocalVarSig(ImmutableArray<ITypeInfo> types) {
			Vars = new IMetaDataSignature[types.Length];
			for(int i = 0; i < Vars.Length; i++)
				Vars[i] = new ParamSig(types[i]);
		}
	}
	internal class MethodSpecSig {
		public readonly ITypeInfo[] GenericArguments;
		public MethodSpecSig(ImmutableArray<ITypeInfo> types) {
			GenericArguments = types.ToArray();
		}
	}
	/// <summary>
	/// Reads one signature blob. Parsers are pooled: take one with New and give it back with
	/// Release. The context names the method or type whose generic parameters the blob refers
	/// to (!!0, !0); without one they are read by position only.
	/// </summary>
	internal class SignatureParser {
		private static readonly Stack<SignatureParser> s_Pool = new Stack<SignatureParser>();
		private MetaDataBlob m_Blob;
		private SignatureParser() {
		}
		public static SignatureParser New(MetaDataBlob blob) {
			SignatureParser parser;
			lock(s_Pool) {
				parser = (s_Pool.Count > 0) ? s_Pool.Pop() : new SignatureParser();
			}
			parser.m_Blob = blob;
			return parser;
		}
		public static void Release(SignatureParser parser) {
			parser.m_Blob = default(MetaDataBlob);
			lock(s_Pool) {
				s_Pool.Push(parser);
			}
		}
		private SignatureDecoder<ITypeInfo, IMetaDataScopeItem> GetDecoder(IMetaDataScopeItem context) {
			return new SignatureDecoder<ITypeInfo, IMetaDataScopeItem>(m_Blob.Scope.TypeProvider, m_Blob.Scope.Reader, context);
		}
		/// <summary>Reads a method or property signature.</summary>
		public MethodSig ReadMethodSig(IMetaDataScopeItem context) {
			BlobReader reader = m_Blob.Scope.Reader.GetBlobReader(m_Blob.Handle);
			return new MethodSig(GetDecoder(context).DecodeMethodSignature(ref reader));
		}
		public LocalVarSig ReadLocalVarSig(IMetaDataScopeItem context) {
			BlobReader reader = m_Blob.Scope.Reader.GetBlobReader(m_Blob.Handle);
			return new LocalVarSig(GetDecoder(context).DecodeLocalSignature(ref reader));
		}
		public MethodSpecSig ReadMethodSpecSig(IMetaDataScopeItem context) {
			BlobReader reader = m_Blob.Scope.Reader.GetBlobReader(m_Blob.Handle);
			return new MethodSpecSig(GetDecoder(context).DecodeMethodSpecificationSignature(ref reader));
		}
		public ITypeInfo ReadFieldSig(IMetaDataScopeItem context) {
			BlobReader reader = m_Blob.Scope.Reader.GetBlobReader(m_Blob.Handle);
			return GetDecoder(context).DecodeFieldSignature(ref reader);
		}
	}
	/// <summary>
	/// Turns the types named in signatures into type infos: definitions of the scope become its
	/// TypeInfo, references and primitive types a TypeRefInfo, the rest a ConstructedTypeInfo.
	/// </summary>
	internal class SignatureTypeProvider : ISignatureTypeProvider<ITypeInfo, IMetaDataScopeItem> {
		private MetaDataScope m_Scope;
		private Dictionary<TypeReferenceHandle, ITypeInfo> m_References = new Dictionary<TypeReferenceHandle, ITypeInfo>();
		private Dictionary<PrimitiveTypeCode, ITypeInfo> m_Primitives = new Dictionary<PrimitiveTypeCode, ITypeInfo>();
		public SignatureTypeProvider(MetaDataScope scope) {
			m_Scope = scope;
		}
		/// <summary>The type a TypeDef, TypeRef or TypeSpec token names.</summary>
		public ITypeInfo GetType(EntityHandle handle, IMetaDataScopeItem context) {
			switch(handle.Kind) {
				case HandleKind.TypeDefinition: return GetTypeFromDefinition(m_Scope.Reader, (TypeDefinitionHandle)handle, 0);
				case HandleKind.TypeReference: return GetTypeFromReference(m_Scope.Reader, (TypeReferenceHandle)handle, 0);
				case HandleKind.TypeSpecification: return GetTypeFromSpecification(m_Scope.Reader, context, (TypeSpecificationHandle)handle, 0);
				default: return null;
			}
		}
		/// <summary>Primitive types are named by their System type, e.g. Int32 for int.</summary>
		public ITypeInfo GetPrimitiveType(PrimitiveTypeCode typeCode) {
			ITypeInfo type;
			if(!m_Primitives.TryGetValue(typeCode, out type)) {
				type = new TypeRefInfo("System", typeCode.ToString(), null);
				m_Primitives.Add(typeCode, type);
			}
			return type;
		}
		public ITypeInfo GetTypeFromDefinition(MetadataReader reader, TypeDefinitionHandle handle, byte rawTypeKind) {
			return m_Scope.GetType((uint)MetadataTokens.GetToken(handle));
		}
		/// <summary>
		/// A reference whose resolution scope is another TypeRef is a nested type of it; one that a
		/// signature names as a value type stays marked as one.
		/// </summary>
		public ITypeInfo GetTypeFromReference(MetadataReader reader, TypeReferenceHandle handle, byte rawTypeKind) {
			ITypeInfo type;
			if(!m_References.TryGetValue(handle, out type)) {
				TypeReference reference = reader.GetTypeReference(handle);
				ITypeInfo declaringType = (reference.ResolutionScope.Kind == HandleKind.TypeReference)
					? GetTypeFromReference(reader, (TypeReferenceHandle)reference.ResolutionScope, 0) : null;
				type = new TypeRefInfo(reader.GetString(reference.Namespace), reader.GetString(reference.Name), declaringType);
				m_References.Add(handle, type);
			}
			if(rawTypeKind == (byte)SignatureTypeKind.ValueType)
				((TypeRefInfo)type).SetValueType();
			return type;
		}
		public ITypeInfo GetTypeFromSpecification(MetadataReader reader, IMetaDataScopeItem genericContext, TypeSpecificationHandle handle, byte rawTypeKind) {
			return reader.GetTypeSpecification(handle).DecodeSignature(this, genericContext);
		}
		public ITypeInfo GetSZArrayType(ITypeInfo elementType) {
			return new ConstructedTypeInfo(ConstructedTypeKind.Array, elementType, 1, null);
		}
		public ITypeInfo GetArrayType(ITypeInfo elementType, ArrayShape shape) {
			return new ConstructedTypeInfo(ConstructedTypeKind.Array, elementType, shape.Rank, null);
		}
		public ITypeInfo GetByReferenceType(ITypeInfo elementType) {
			return new ConstructedTypeInfo(ConstructedTypeKind.ByRef, elementType, 0, null);
		}
		public ITypeInfo GetPointerType(ITypeInfo elementType) {
			return new ConstructedTypeInfo(ConstructedTypeKind.Pointer, elementType, 0, null);
		}
		public ITypeInfo GetGenericInstantiation(ITypeInfo genericType, ImmutableArray<ITypeInfo> typeArguments) {
			return new ConstructedTypeInfo(ConstructedTypeKind.GenericInstance, genericType, 0, typeArguments.ToArray());
		}
		/// <summary>
		/// !!index: the generic parameter of the context method; without such a context it is
		/// named by position.
		/// </summary>
		public ITypeInfo GetGenericMethodParameter(IMetaDataScopeItem genericContext, int index) {
			IMethodInfo method = genericContext as IMethodInfo;
			if((method != null) && (index < method.GenericArguments.Length))
				return method.GenericArguments[index];
			return new TypeRefInfo(null, "!!" + index, null);
		}
		/// <summary>
		/// !index: the generic parameter of the context type, or of the context member's type.
		/// </summary>
		public ITypeInfo GetGenericTypeParameter(IMetaDataScopeItem genericContext, int index) {
			MemberInfo member = genericContext as MemberInfo;
			ITypeInfo type = (member != null) ? member.ParentType : genericContext as ITypeInfo;
			if((type != null) && (index < type.GenericArguments.Length))
				return type.GenericArguments[index];
			return new TypeRefInfo(null, "!" + index, null);
		}
		public ITypeInfo GetModifiedType(ITypeInfo modifier, ITypeInfo unmodifiedType, bool isRequired) {
			return unmodifiedType;
		}
		public ITypeInfo GetPinnedType(ITypeInfo elementType) {
			return elementType;
		}
		/// <summary>Function pointers read as native int, as reflection reports them.</summary>
		public ITypeInfo GetFunctionPointerType(MethodSignature<ITypeInfo> signature) {
			return GetPrimitiveType(PrimitiveTypeCode.IntPtr);
		}
	}
}
