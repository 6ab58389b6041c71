using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;
using DevExpress.ZenmeRix.MetaData.Internal;
using DevExpress.ZenmeRix.MetaData.Internal.Info;
using DevExpress.ZenmeRix.MetaData.Internal.Rows;
using DevExpress.ZenmeRix.MetaData.Internal.Signatures;
using DevExpress.ZenmeRix.MetaData.Interop;
namespace DevExpress.ZenmeRix.MetaData {
	/// <summary>
	/// The metadata of one assembly file. Table, blob and method body reading is done by
	/// System.Reflection.Metadata; rows and infos are created on first use and kept, one per
	/// token, so an info attached to a row (ParentInfo) is found again through the token.
	/// </summary>
	public class MetaDataScope : IDisposable {
		private PEReader m_PEReader;
		private MetadataReader m_Reader;
		private ModuleInfo m_Module;
		private SignatureTypeProvider m_TypeProvider;
		private bool m_LoadMethodBodies = true;
		private Dictionary<uint, MetaDataTableRow> m_Rows = new Dictionary<uint, MetaDataTableRow>();
		private Dictionary<uint, TypeInfo> m_Types = new Dictionary<uint, TypeInfo>();
		public MetaDataScope(string path) {
			m_PEReader = new PEReader(File.OpenRead(path));
			m_Reader = m_PEReader.GetMetadataReader();
			m_Module = new ModuleInfo(this);
			m_TypeProvider = new SignatureTypeProvider(this);
		}
		/// <summary>
		/// When false, methods report no locals, instructions or exception handlers.
		/// </summary>
		public bool LoadMethodBodies {
			get { return m_LoadMethodBodies; }
			set { m_LoadMethodBodies = value; }
		}
		internal MetadataReader Reader { get { return m_Reader; } }
		internal PEReader PEReader { get { return m_PEReader; } }
		internal ModuleInfo Module { get { return m_Module; } }
		internal SignatureTypeProvider TypeProvider { get { return m_TypeProvider; } }
		/// <summary>
		/// Finds a type defined in this scope by its full name; nested types are written
		/// "Outer+Inner". Null when there is no such type.
		/// </summary>
		public ITypeInfo FindType(string fullName) {
			foreach(TypeDefinitionHandle handle in m_Reader.TypeDefinitions) {
				TypeInfo type = GetType((uint)MetadataTokens.GetToken(handle));
				if(type.FullName == fullName)
					return type;
			}
			return null;
		}
		internal TypeInfo GetType(uint token) {
			TypeInfo type;
			if(!m_Types.TryGetValue(token, out type)) {
				type = new TypeInfo(this, token);
				m_Types.Add(token, type);
			}
			return type;
		}
		/// <summary>
		/// The info of a method defined in this scope, found through its declaring type so that
		/// each method has one info.
		/// </summary>
		internal MethodInfo GetMethod(uint token) {
			MethodDefinition method = m_Reader.GetMethodDefinition(MetadataTokens.MethodDefinitionHandle((int)(token & 0x00FFFFFF)));
			return GetType((uint)MetadataTokens.GetToken(method.GetDeclaringType())).GetMethod(token);
		}
		internal FieldInfo GetField(uint token) {
			FieldDefinition field = m_Reader.GetFieldDefinition(MetadataTokens.FieldDefinitionHandle((int)(token & 0x00FFFFFF)));
			return GetType((uint)MetadataTokens.GetToken(field.GetDeclaringType())).GetField(token);
		}
		/// <summary>
		/// Null for a token whose table does not exist or whose row number is out of range.
		/// </summary>
		internal MetaDataTableRow FindRowByToken(uint token) {
			MetaDataTableRow row;
			if(m_Rows.TryGetValue(token, out row))
				return row;
			uint table = MetaDataToken.TypeFromToken(token);
			int rid = (int)(token & 0x00FFFFFF);
			if((table >> 24) > (uint)TableIndex.GenericParamConstraint || rid == 0 || rid > m_Reader.GetTableRowCount((TableIndex)(table >> 24)))
				return null;
			switch(table) {
				case MetaDataTokenType.TypeRef: row = new MetaDataTypeRefRow(this, token); break;
				case MetaDataTokenType.TypeDef: row = new MetaDataTypeDefRow(this, token); break;
				case MetaDataTokenType.MethodDef: row = new MetaDataMethodDefRow(this, token); break;
				case MetaDataTokenType.ParamDef: row = new MetaDataParamRow(this, token); break;
				case MetaDataTokenType.Signature: row = new MetaDataSignatureRow(this, token); break;
				case MetaDataTokenType.MethodSpec: row = new MetaDataMethodSpecRow(this, token); break;
				default: row = new MetaDataTableRow(token); break;
			}
			m_Rows.Add(token, row);
			return row;
		}
		internal static List<uint> GetTokens(CustomAttributeHandleCollection attributes) {
			List<uint> result = new List<uint>();
			foreach(CustomAttributeHandle handle in attributes)
				result.Add((uint)MetadataTokens.GetToken(handle));
			return result;
		}
		public void Dispose() {
			m_PEReader.Dispose();
		}
	}
	internal static class ScopeManager {
		/// <summary>The version of the runtime the reader runs on.</summary>
		public static Version FrameworkVersion {
			get { return Environment.Version; }
		}
	}
	internal static class MemoryHelper {
		private static readonly Stack<ArrayList> s_ArrayLists = new Stack<ArrayList>();
		public static readonly ITypeInfo[] EmptyTypeArray = new ITypeInfo[0];
		public static ArrayList RequestArrayList() {
			lock(s_ArrayLists) {
				return (s_ArrayLists.Count > 0) ? s_ArrayLists.Pop() : new ArrayList();
			}
		}
		public static void ReleaseArrayList(ArrayList list) {
			list.Clear();
			lock(s_ArrayLists) {
				s_ArrayLists.Push(list);
			}
		}
	}
}
namespace DevExpress.ZenmeRix.MetaData.Internal {
	/// <summary>
	/// A blob of the scope's blob heap; the signature parser reads it.
	/// </summary>
	internal struct MetaDataBlob {
		public readonly MetaDataScope Scope;
		public readonly BlobHandle Handle;
		public MetaDataBlob(MetaDataScope scope, BlobHandle handle) {
			Scope = scope;
			Handle = handle;
		}
	}
}
namespace DevExpress.ZenmeRix.MetaData.Interop {
	/// <summary>
	/// Token kinds: the table number in the high byte of a token.
	/// </summary>
	internal static class MetaDataTokenType {
		public const uint TypeRef = 0x01000000;
		public const uint TypeDef = 0x02000000;
		public const uint FieldDef = 0x04000000;
		public const uint MethodDef = 0x06000000;
		public const uint ParamDef = 0x08000000;
		public const uint Signature = 0x11000000;
		public const uint Event = 0x14000000;
		public const uint Property = 0x17000000;
		public const uint TypeSpec = 0x1b000000;
		public const uint MethodSpec = 0x2b000000;
	}
	internal static class MetaDataToken {
		public static uint TypeFromToken(uint token) {
			return token & 0xFF000000;
		}
	}
	/// <summary>
	/// MethodDef flags (ECMA-335 II.23.1.10).
	/// </summary>
	internal static class CorMethodAttr {
		const uint mdMemberAccessMask = 0x0007;
		const uint mdStatic = 0x0010;
		const uint mdFinal = 0x0020;
		const uint mdVirtual = 0x0040;
		const uint mdHideBySig = 0x0080;
		const uint mdNewSlot = 0x0100;
		const uint mdAbstract = 0x0400;
		const uint mdRTSpecialName = 0x1000;
		const uint mdPinvokeImpl = 0x2000;
		/// <summary>
		/// Field flags use the same access values, so fields are read with this too.
		/// </summary>
		public static Visibility GetVisibility(uint flags) {
			return (Visibility)(flags & mdMemberAccessMask);
		}
		public static bool IsMdStatic(uint flags) { return (flags & mdStatic) != 0; }
		public static bool IsMdFinal(uint flags) { return (flags & mdFinal) != 0; }
		public static bool IsMdVirtual(uint flags) { return (flags & mdVirtual) != 0; }
		public static bool IsMdHideBySig(uint flags) { return (flags & mdHideBySig) != 0; }
		public static bool IsMdNewSlot(uint flags) { return (flags & mdNewSlot) != 0; }
		public static bool IsMdAbstract(uint flags) { return (flags & mdAbstract) != 0; }
		public static bool IsMdPinvokeImpl(uint flags) { return (flags & mdPinvokeImpl) != 0; }
		public static bool IsMdInstanceInitializer(uint flags, string name) {
			return ((flags & mdRTSpecialName) != 0) && (name == ".ctor");
		}
		public static bool IsMdClassConstructor(uint flags, string name) {
			return ((flags & mdRTSpecialName) != 0) && (name == ".cctor");
		}
	}
	/// <summary>
	/// MethodSemantics flags (ECMA-335 II.23.1.12).
	/// </summary>
	internal static class CorMethodSemanticsAttr {
		public const uint msSetter = 0x0001;
		public const uint msGetter = 0x0002;
		public const uint msAddOn = 0x0008;
		public const uint msRemoveOn = 0x0010;
		public const uint msFire = 0x0020;
		public static bool IsMsSetter(uint flags) { return (flags & msSetter) != 0; }
		public static bool IsMsGetter(uint flags) { return (flags & msGetter) != 0; }
		public static bool IsMsAddOn(uint flags) { return (flags & msAddOn) != 0; }
		public static bool IsMsRemoveOn(uint flags) { return (flags & msRemoveOn) != 0; }
		public static bool IsMsFire(uint flags) { return (flags & msFire) != 0; }
	}
}
