using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using DevExpress.ZenmeRix.MetaData;
using DevExpress.ZenmeRix.MetaData.Internal.Rows;
using DevExpress.ZenmeRix.MetaData.Interop;
namespace DevExpress.ZenmeRix.MetaData {
	/// <summary>
	/// One IL instruction. Operand: null, a number, a string (ldstr), a branch target offset
	/// (int, or int[] for switch), or what a token names: an IMethodInfo, IFieldInfo or ITypeInfo
	/// for members of the scope, type references and generic instantiations of the scope's
	/// methods, else the token itself (uint).
	/// </summary>
	public class Instruction {
		public readonly int Offset;
		public readonly OpCode OpCode;
		public readonly object Operand;
		public Instruction(int offset, OpCode opCode, object operand) {
			Offset = offset;
			OpCode = opCode;
			Operand = operand;
		}
	}
	/// <summary>
	/// One exception handling clause of a method body. ExceptionClassTokenOrFilterOffset is the
	/// caught type's token for a catch clause and the filter's offset for a filter clause;
	/// ClassName is set by the method info from that token.
	/// </summary>
	public struct ExceptionHandlerData {
		public ExceptionRegionKind Kind;
		public int TryOffset;
		public int TryLength;
		public int HandlerOffset;
		public int HandlerLength;
		public uint ExceptionClassTokenOrFilterOffset;
		public string ClassName;
	}
}
namespace DevExpress.ZenmeRix.MetaData.Internal.Info {
	/// <summary>
	/// Decodes IL bytes into instructions, resolving token operands in the scope with the
	/// method as the generic context.
	/// </summary>
	internal class InstructionParser {
		private static readonly OpCode[] s_OneByteOpCodes = new OpCode[0x100];
		private static readonly OpCode[] s_TwoByteOpCodes = new OpCode[0x100];
		private MetaDataScope m_Scope;
		private byte[] m_Body;
		private MethodInfo m_Method;
		private int m_Position;
		static InstructionParser() {
			foreach(System.Reflection.FieldInfo field in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static)) {
				OpCode opCode = (OpCode)field.GetValue(null);
				ushort value = (ushort)opCode.Value;
				if(opCode.Size == 1)
					s_OneByteOpCodes[value] = opCode;
				else
					s_TwoByteOpCodes[value & 0xFF] = opCode;
			}
		}
		public InstructionParser(MetaDataScope scope, byte[] body, MethodInfo method) {
			m_Scope = scope;
			m_Body = body;
			m_Method = method;
		}
		public List<Instruction> Parse() {
			List<Instruction> result = new List<Instruction>();
			m_Position = 0;
			while(m_Position < m_Body.Length) {
				int offset = m_Position;
				byte code = m_Body[m_Position++];
				OpCode opCode = (code == 0xFE) ? s_TwoByteOpCodes[m_Body[m_Position++]] : s_OneByteOpCodes[code];
				result.Add(new Instruction(offset, opCode, ReadOperand(opCode)));
			}
			return result;
		}
		private object ReadOperand(OpCode opCode) {
			switch(opCode.OperandType) {
				case OperandType.InlineNone:
					return null;
				case OperandType.ShortInlineBrTarget: {
					int delta = (sbyte)m_Body[m_Position++];
					return m_Position + delta;
				}
				case OperandType.InlineBrTarget: {
					int delta = ReadInt32();
					return m_Position + delta;
				}
				case OperandType.ShortInlineI:
					if(opCode == OpCodes.Ldc_I4_S)
						return (sbyte)m_Body[m_Position++];
					return m_Body[m_Position++];
				case OperandType.ShortInlineVar:
					return m_Body[m_Position++];
				case OperandType.InlineVar: {
					ushort value = BitConverter.ToUInt16(m_Body, m_Position);
					m_Position += 2;
					return value;
				}
				case OperandType.InlineI:
					return ReadInt32();
				case OperandType.InlineI8: {
					long value = BitConverter.ToInt64(m_Body, m_Position);
					m_Position += 8;
					return value;
				}
				case OperandType.ShortInlineR: {
					float value = BitConverter.ToSingle(m_Body, m_Position);
					m_Position += 4;
					return value;
				}
				case OperandType.InlineR: {
					double value = BitConverter.ToDouble(m_Body, m_Position);
					m_Position += 8;
					return value;
				}
				case OperandType.InlineSwitch: {
					int count = ReadInt32();
					int next = m_Position + 4 * count;
					int[] targets = new int[count];
					for(int i = 0; i < count; i++)
						targets[i] = next + ReadInt32();
					return targets;
				}
				case OperandType.InlineString:
					return m_Scope.Reader.GetUserString(MetadataTokens.UserStringHandle(ReadInt32() & 0x00FFFFFF));
				default:
					return ResolveToken((uint)ReadInt32());
			}
		}
		private int ReadInt32() {
			int value = BitConverter.ToInt32(m_Body, m_Position);
			m_Position += 4;
			return value;
		}
		/// <summary>
		/// A generic instantiation is made a MethodSpecInfo only for a method of this scope,
		/// which is resolved first so that the instantiation finds its info on the row.
		/// </summary>
		private object ResolveToken(uint token) {
			switch(MetaDataToken.TypeFromToken(token)) {
				case MetaDataTokenType.MethodDef:
					return m_Scope.GetMethod(token);
				case MetaDataTokenType.FieldDef:
					return m_Scope.GetField(token);
				case MetaDataTokenType.TypeDef:
				case MetaDataTokenType.TypeRef:
				case MetaDataTokenType.TypeSpec:
					return m_Scope.TypeProvider.GetType(MetadataTokens.EntityHandle((int)token), m_Method);
				case MetaDataTokenType.MethodSpec:
					MetaDataMethodSpecRow row = (MetaDataMethodSpecRow)m_Scope.FindRowByToken(token);
					if(MetaDataToken.TypeFromToken(row.Method) != MetaDataTokenType.MethodDef)
						return token;
					m_Scope.GetMethod(row.Method);
					return new MethodSpecInfo(m_Scope, row, m_Scope.Module);
				default:
					return token;
			}
		}
	}
}
