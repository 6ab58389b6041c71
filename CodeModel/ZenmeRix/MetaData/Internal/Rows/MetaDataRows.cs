/*
 * Wraps rows of ECMA-335 metadata tables that are read through System.Reflection.Metadata.
 * MetaDataScope.FindRowByToken builds one row per token and keeps it. Each row class strips the
 * table byte from its token, turns the row number into a handle and reads its fields in the
 * constructor. MetaDataMethodDefRow is the exception: it reads its IL body and its property and
 * event links only when first asked, then keeps them. Both of those lazy reads use the scope's
 * readers, so the scope must not be disposed before they run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using DevExpress.ZenmeRix.MetaData.Interop;
namespace DevExpress.ZenmeRix.MetaData.Internal.Rows {
	/// <summary>
	/// One row of a metadata table. ParentInfo is the info object built on the row, if any.
	/// </summary>
	internal class MetaDataTableRow {
		private uint m_Token;
		public IMetaDataInfo ParentInfo;
		public MetaDataTableRow(uint token) {
			m_Token = token;
		}
		public uint Token { get { return m_Token; } }
		/// <summary>
		/// The low 24 bits of a token are the row number. For example, token 0x06000012 gives row
		/// 18, and the high byte 0x06 names the table.
		/// </summary>
		protected static int RowNumber(uint token) {
			return (int)(token & 0x00FFFFFF);
		}
	}
	internal class MetaDataTypeRefRow : MetaDataTableRow {
		public readonly string Name;
		public MetaDataTypeRefRow(MetaDataScope scope, uint token)
			: base(token) {
			// TypeReference.Name holds only the simple name. The namespace is a separate heap
			// entry and is not read here.
			Name = scope.Reader.GetString(scope.Reader.GetTypeReference(MetadataTokens.TypeReferenceHandle(RowNumber(token))).Name);
		}
	}
	internal class MetaDataTypeDefRow : MetaDataTableRow {
		public readonly string Name;
		public MetaDataTypeDefRow(MetaDataScope scope, uint token)
			: base(token) {
			Name = scope.Reader.GetString(scope.Reader.GetTypeDefinition(MetadataTokens.TypeDefinitionHandle(RowNumber(token))).Name);
		}
	}
	/// <summary>
	/// A StandAloneSig row, e.g. the signature of a method body's local variables.
	/// </summary>
	internal class MetaDataSignatureRow : MetaDataTableRow {
		public readonly MetaDataBlob Blob;
		public MetaDataSignatureRow(MetaDataScope scope, uint token)
			: base(token) {
			// The blob only pairs the scope with a handle. SignatureParser decodes it later, with
			// whatever generic context the caller supplies.
			Blob = new MetaDataBlob(scope, scope.Reader.GetStandaloneSignature(MetadataTokens.StandaloneSignatureHandle(RowNumber(token))).Signature);
		}
	}
	internal class MetaDataParamRow : MetaDataTableRow {
		public readonly int Sequence;
		public readonly string Name;
		public readonly ParameterAttributes Flags;
		public readonly List<uint> CustomAttributes;
		/// <summary>The value of the row's Constant; DBNull.Value when it has none.</summary>
		public readonly object DefaultValue = DBNull.Value;
		public MetaDataParamRow(MetaDataScope scope, uint token)
			: base(token) {
			Parameter param = scope.Reader.GetParameter(MetadataTokens.ParameterHandle(RowNumber(token)));
			// Sequence 0 is the row for the return value; sequences 1 and up follow the parameters
			// in order.
			Sequence = param.SequenceNumber;
			Name = scope.Reader.GetString(param.Name);
			Flags = param.Attributes;
			CustomAttributes = MetaDataScope.GetTokens(param.GetCustomAttributes());
			// A nil ConstantHandle means the parameter has no Constant row, so DefaultValue keeps
			// DBNull.Value.
			if(!param.GetDefaultValue().IsNil) {
				Constant constant = scope.Reader.GetConstant(param.GetDefaultValue());
				// ReadConstant decodes the value blob according to the constant's type code.
				DefaultValue = scope.Reader.GetBlobReader(constant.Value).ReadConstant(constant.TypeCode);
			}
		}
	}
	internal class MetaDataMethodSpecRow : MetaDataTableRow {
		public readonly uint Method;
		public readonly MetaDataBlob Blob;
		public MetaDataMethodSpecRow(MetaDataScope scope, uint token)
			: base(token) {
			MethodSpecification spec = scope.Reader.GetMethodSpecification(MetadataTokens.MethodSpecificationHandle(RowNumber(token)));
			// This token can name a MethodDef or a MemberRef. InstructionParser builds a
			// MethodSpecInfo only for a MethodDef.
			Method = (uint)MetadataTokens.GetToken(spec.Method);
			Blob = new MetaDataBlob(scope, spec.Signature);
		}
	}
	/// <summary>
	/// A MethodDef row with what other tables say about the method: its Param rows (ReturnType is
	/// the one with sequence 0), generic parameters, custom attributes, the properties and events
	/// it is an accessor of, and its body, read on first use.
	/// </summary>
	internal class MetaDataMethodDefRow : MetaDataTableRow {
		private MetaDataScope m_Scope;
		private MethodDefinitionHandle m_Handle;
		private MethodDefinition m_Definition;
		private bool m_BodyLoaded;
		private byte[] m_MethodBody;
		private uint m_LocalVariablesToken;
		private List<ExceptionHandlerData> m_ExceptionHandlers;
		private Dictionary<uint, uint> m_Semantics;
		public readonly string Name;
		public readonly uint Flags;
		public readonly MetaDataBlob Blob;
		public readonly uint CodeRVA;
		public readonly uint[] Parameters;
		public readonly uint ReturnType;
		public readonly uint[] GenericArguments;
		public readonly List<uint> CustomAttributes;
		public MetaDataMethodDefRow(MetaDataScope scope, uint token)
			: base(token) {
			m_Scope = scope;
			m_Handle = MetadataTokens.MethodDefinitionHandle(RowNumber(token));
			m_Definition = scope.Reader.GetMethodDefinition(m_Handle);
			Name = scope.Reader.GetString(m_Definition.Name);
			Flags = (uint)m_Definition.Attributes;
			Blob = new MetaDataBlob(scope, m_Definition.Signature);
			CodeRVA = (uint)m_Definition.RelativeVirtualAddress;
			List<uint> parameters = new List<uint>();
			// Parameters also keeps the sequence-0 row when one exists, so it can hold one more
			// entry than the signature has parameters. ReturnType stays 0 when no row has sequence
			// 0.
			foreach(ParameterHandle handle in m_Definition.GetParameters()) {
				uint paramToken = (uint)MetadataTokens.GetToken(handle);
				parameters.Add(paramToken);
				if(scope.Reader.GetParameter(handle).SequenceNumber == 0)
					ReturnType = paramToken;
			}
			Parameters = parameters.ToArray();
			GenericParameterHandleCollection genericParameters = m_Definition.GetGenericParameters();
			// These are GenericParam tokens, not resolved types.
			GenericArguments = new uint[genericParameters.Count];
			for(int i = 0; i < GenericArguments.Length; i++)
				GenericArguments[i] = (uint)MetadataTokens.GetToken(genericParameters[i]);
			CustomAttributes = MetaDataScope.GetTokens(m_Definition.GetCustomAttributes());
		}
		/// <summary>IL bytes; null for a method without a body (abstract, extern).</summary>
		public byte[] MethodBody {
			get { LoadBody(); return m_MethodBody; }
		}
		public uint LocalVariablesToken {
			get { LoadBody(); return m_LocalVariablesToken; }
		}
		public List<ExceptionHandlerData> ExceptionHandlers {
			get { LoadBody(); return m_ExceptionHandlers; }
		}
		private void LoadBody() {
			if(m_BodyLoaded)
				return;
			// The flag is set before the RVA test, so a method without a body is checked only
			// once. For such a method, MethodBody and ExceptionHandlers stay null and
			// LocalVariablesToken stays 0.
			m_BodyLoaded = true;
			if(CodeRVA == 0)
				return;
			// GetMethodBody finds the body header through the PE image at this RVA.
			MethodBodyBlock body = m_Scope.PEReader.GetMethodBody((int)CodeRVA);
			m_MethodBody = body.GetILBytes();
			if(!body.LocalSignature.IsNil)
				m_LocalVariablesToken = (uint)MetadataTokens.GetToken(body.LocalSignature);
			m_ExceptionHandlers = new List<ExceptionHandlerData>();
			foreach(ExceptionRegion region in body.ExceptionRegions) {
				ExceptionHandlerData data = new ExceptionHandlerData();
				data.Kind = region.Kind;
				data.TryOffset = region.TryOffset;
				data.TryLength = region.TryLength;
				data.HandlerOffset = region.HandlerOffset;
				data.HandlerLength = region.HandlerLength;
				// A catch clause stores the token of its caught type (TypeDef, TypeRef or
				// TypeSpec), and a filter clause stores its filter offset. Finally and fault
				// clauses leave the field at 0.
				if(region.Kind == ExceptionRegionKind.Catch)
					data.ExceptionClassTokenOrFilterOffset = (uint)MetadataTokens.GetToken(region.CatchType);
				else if(region.Kind == ExceptionRegionKind.Filter)
					data.ExceptionClassTokenOrFilterOffset = (uint)region.FilterOffset;
				m_ExceptionHandlers.Add(data);
			}
		}
		/// <summary>
		/// Property and event tokens of the declaring type that name this method as an
		/// accessor (MethodSemantics rows).
		/// </summary>
		public IEnumerable<uint> EventsOrProperties {
			get { LoadSemantics(); return m_Semantics.Keys; }
		}
		/// <summary>
		/// The MethodSemantics flags linking this method to the given property or event; 0 if
		/// none.
		/// </summary>
		public uint GetSemanticsFlags(uint token) {
			// For example, if this method is the getter of property Count, passing Count's token
			// returns 0x0002, and passing any other token returns 0.
			LoadSemantics();
			uint flags;
			return m_Semantics.TryGetValue(token, out flags) ? flags : 0;
		}
		/// <summary>
		/// Only the declaring type's properties and events are scanned, by comparing each accessor
		/// handle with this method's handle. The flags for one property or event are ORed, so a
		/// method that is several accessors of the same member gets all those bits in one entry.
		/// </summary>
		private void LoadSemantics() {
			// A null m_Semantics means not yet loaded. The field is assigned only after both loops
			// finish, so callers never see a partly built map.
			if(m_Semantics != null)
				return;
			Dictionary<uint, uint> semantics = new Dictionary<uint, uint>();
			MetadataReader reader = m_Scope.Reader;
			TypeDefinition type = reader.GetTypeDefinition(m_Definition.GetDeclaringType());
			foreach(PropertyDefinitionHandle handle in type.GetProperties()) {
				PropertyAccessors accessors = reader.GetPropertyDefinition(handle).GetAccessors();
				uint flags = 0;
				if(accessors.Getter == m_Handle) flags |= CorMethodSemanticsAttr.msGetter;
				if(accessors.Setter == m_Handle) flags |= CorMethodSemanticsAttr.msSetter;
				if(flags != 0) semantics.Add((uint)MetadataTokens.GetToken(handle), flags);
			}
			foreach(EventDefinitionHandle handle in type.GetEvents()) {
				EventAccessors accessors = reader.GetEventDefinition(handle).GetAccessors();
				uint flags = 0;
				if(accessors.Adder == m_Handle) flags |= CorMethodSemanticsAttr.msAddOn;
				if(accessors.Remover == m_Handle) flags |= CorMethodSemanticsAttr.msRemoveOn;
				if(accessors.Raiser == m_Handle) flags |= CorMethodSemanticsAttr.msFire;
				if(flags != 0) semantics.Add((uint)MetadataTokens.GetToken(handle), flags);
			}
			m_Semantics = semantics;
		}
	}
}
