using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

internal sealed partial class ILInterpreter {

	private static void ExecuteBranchFalse(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteCompare(false, false);
	}

	private static void ExecuteLoadVoid(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ConvertTopTo(NativeIntType);
	}

	/// <summary>
	/// Returns the absolute offset, which is the source's base offset plus the local Position.
	/// SetStackOffset below is the inverse: it stores the absolute offset minus Position.
	/// </summary>
	private long GetCurrentOffset()
	{
		return CurrentBody.GetSource().GetOffset() + Position;
	}

	private static void ExecuteLoadArgument(ILInterpreter interpreter, ValueWrapper operand)
	{
		// The argument index is the operand's byte value, which limits this form to indexes 0
		// through 255.
		interpreter.LoadArgument((int)((ByteValue)operand).GetByteValue());
	}

	/// <summary>
	/// Maps a metadata token to a runtime handle based on its table byte, which is the top byte of
	/// the token. 0x01, 0x02 and 0x1B are TypeRef, TypeDef and TypeSpec. 0x04 is Field. 0x06 and
	/// 0x2B are MethodDef and MethodSpec. Any other table throws InvalidOperationException.
	/// </summary>
	private object ResolveToken(int token)
	{
		int tableType = TokenUtility.GetTableType(token);
		ModuleHandle handle;
		object resolved;

		switch (tableType)
		{
			case 0x1000000:
			case 0x2000000:
			case 0x1B000000:
				handle = OwnerModule.ModuleHandle;
				resolved = handle.ResolveTypeHandle(token);
				break;
			case 0x4000000:
				handle = OwnerModule.ModuleHandle;
				resolved = handle.ResolveFieldHandle(token);
				break;
			case 0x6000000:
			case 0x2B000000:
				handle = OwnerModule.ModuleHandle;
				resolved = handle.ResolveMethodHandle(token);
				break;
			// A MemberRef (0x0A) can name either a field or a method, and the token alone does not
			// tell which. Field resolution is tried first and method resolution second, and the
			// call throws only when both fail.
			case 0xA000000:
				try
				{
					handle = OwnerModule.ModuleHandle;
					resolved = handle.ResolveFieldHandle(token);
				}
				catch
				{
					try
					{
						handle = OwnerModule.ModuleHandle;
						resolved = handle.ResolveMethodHandle(token);
					}
					catch
					{
						throw new InvalidOperationException();
					}
				}
				break;

			default:
				throw new InvalidOperationException();
		}
		return resolved;
	}

	/// <summary>
	/// Builds the opcode-to-handler map. The capacity of 256 is pre-sized for this table.
	/// Dictionary.Add throws ArgumentException on a repeated key, so every code value read from the
	/// table must be distinct, or building the table fails.
	/// </summary>
	private static Dictionary<int, CachedRoutine> BuildOpcodeTable(CssPropertyTable table)
    {
		Dictionary<int, CachedRoutine> dictionary = new Dictionary<int, CachedRoutine>(256);
		ColumnKey key = table.ThrowUnsupportedOpCode;
		dictionary.Add(key.Value(), 
			new CachedRoutine(table.ThrowUnsupportedOpCode, 
			new ContextAction(ThrowUnsupportedOp)));
		key = table.Opcode01;
		dictionary.Add(key.Value(), new CachedRoutine(table.Opcode01, new ContextAction(HandleOpcode01)));
		key = table.PushUInt16TypeCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.PushUInt16TypeCode, new ContextAction(PushUInt16Type)));
		key = table.ConvertToNativeUIntCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.ConvertToNativeUIntCode, new ContextAction(ConvertToNativeUInt)));
		key = table.PushInt64TypeCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.PushInt64TypeCode, new ContextAction(PushInt64Type)));
		key = table.Opcode02;
		dictionary.Add(key.Value(), new CachedRoutine(table.Opcode02, new ContextAction(HandleOpcode02)));
		key = table.BranchIfEqualsCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.BranchIfEqualsCode, new ContextAction(BranchIfEquals)));
		key = table.Opcode03;
		dictionary.Add(key.Value(), new CachedRoutine(table.Opcode03, new ContextAction(HandleOpcode03)));
		key = table.PushBoxedTypeCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.PushBoxedTypeCode, new ContextAction(PushBoxedType)));
		key = table.ExecuteCallMethodCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.ExecuteCallMethodCode, new ContextAction(ExecuteCallMethod)));
		key = table.Opcode04;
		dictionary.Add(key.Value(), new CachedRoutine(table.Opcode04, new ContextAction(HandleOpcode04)));
		key = table.Opcode05;
		dictionary.Add(key.Value(), new CachedRoutine(table.Opcode05, new ContextAction(HandleOpcode05)));
		key = table.PushDecryptedFrameCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.PushDecryptedFrameCode, new ContextAction(PushDecryptedFrame)));
		key = table.ExecPushUIntTypeCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.ExecPushUIntTypeCode, new ContextAction(ExecPushUIntType)));
		key = table.ExecuteStoreFalseCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.ExecuteStoreFalseCode, new ContextAction(ExecuteStoreFalse)));
		key = table.Opcode06;
		dictionary.Add(key.Value(), new CachedRoutine(table.Opcode06, new ContextAction(HandleOpcode06)));
		key = table.ExecuteBranchIfEqualCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.ExecuteBranchIfEqualCode, new ContextAction(ExecuteBranchIfEqual)));
		key = table.ExecPushFalseCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.ExecPushFalseCode, new ContextAction(ExecPushFalse)));
		key = table.ExecuteBoxValueCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.ExecuteBoxValueCode, new ContextAction(ExecuteBoxValue)));
		key = table.PushUInt32TypeCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.PushUInt32TypeCode, new ContextAction(PushUInt32Type)));
		key = table.ExecBranchAboveCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.ExecBranchAboveCode, new ContextAction(ExecBranchAbove)));
		key = table.Opcode07;
		dictionary.Add(key.Value(), new CachedRoutine(table.Opcode07, new ContextAction(HandleOpcode07)));
		key = table.ExecCallBoolCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.ExecCallBoolCode, new ContextAction(ExecCallBool)));
		key = table.CompareLessThanCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.CompareLessThanCode, new ContextAction(CompareLessThan)));
		key = table.Opcode08;
		dictionary.Add(key.Value(), new CachedRoutine(table.Opcode08, new ContextAction(HandleOpcode08)));
		key = table.ConvertToInt16Code;
		dictionary.Add(key.Value(), new CachedRoutine(table.ConvertToInt16Code, new ContextAction(ConvertToInt16)));
		key = table.Opcode09;
		dictionary.Add(key.Value(), new CachedRoutine(table.Opcode09, new ContextAction(HandleOpcode09)));
		key = table.Opcode10;
		dictionary.Add(key.Value(), new CachedRoutine(table.Opcode10, new ContextAction(HandleOpcode10)));
		key = table.ExecCallMethodCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.ExecCallMethodCode, new ContextAction(ExecCallMethod)));
		key = table.ExecuteLoadByteCode;
		dictionary.Add(key.Value(), new CachedRoutine(table.ExecuteLoadByteCode, new ContextAction(ExecuteLoadByte)));
		dictionary.Add(table.ExecutePopCode.Value(), new CachedRoutine(table.ExecutePopCode, new ContextAction(ExecutePop)));
		dictionary.Add(table.UnsupportedOpcodeCode.Value(), new CachedRoutine(table.UnsupportedOpcodeCode, new ContextAction(UnsupportedOpcode)));
		dictionary.Add(table.Opcode11.Value(), new CachedRoutine(table.Opcode11, new ContextAction(HandleOpcode11)));
		dictionary.Add(table.Opcode12.Value(), new CachedRoutine(table.Opcode12, new ContextAction(HandleOpcode12)));
		dictionary.Add(table.Opcode13.Value(), new CachedRoutine(table.Opcode13, new ContextAction(HandleOpcode13)));
		dictionary.Add(table.ExecuteLoadInt2Code.Value(), new CachedRoutine(table.ExecuteLoadInt2Code, new ContextAction(ExecuteLoadInt2)));
		dictionary.Add(table.Opcode14.Value(), new CachedRoutine(table.Opcode14, new ContextAction(HandleOpcode14)));
		dictionary.Add(table.Opcode15.Value(), new CachedRoutine(table.Opcode15, new ContextAction(HandleOpcode15)));
		dictionary.Add(table.ExecuteLoadTypeFromTokenCode.Value(), new CachedRoutine(table.ExecuteLoadTypeFromTokenCode, new ContextAction(ExecuteLoadTypeFromToken)));
		dictionary.Add(table.ExecuteBranchTrueCode.Value(), new CachedRoutine(table.ExecuteBranchTrueCode, new ContextAction(ExecuteBranchTrue)));
		dictionary.Add(table.Opcode16.Value(), new CachedRoutine(table.Opcode16, new ContextAction(HandleOpcode16)));
		dictionary.Add(table.ExecuteBranchIfFalseCode.Value(), new CachedRoutine(table.ExecuteBranchIfFalseCode, new ContextAction(ExecuteBranchIfFalse)));
		dictionary.Add(table.ExecuteLoadDoubleDefaultCode.Value(), new CachedRoutine(table.ExecuteLoadDoubleDefaultCode, new ContextAction(ExecuteLoadDoubleDefault)));
		dictionary.Add(table.ExecuteCallVirtualCode.Value(), new CachedRoutine(table.ExecuteCallVirtualCode, new ContextAction(ExecuteCallVirtual)));
		dictionary.Add(table.Opcode17.Value(), new CachedRoutine(table.Opcode17, new ContextAction(HandleOpcode17)));
		dictionary.Add(table.ExecPushIntTypeCode.Value(), new CachedRoutine(table.ExecPushIntTypeCode, new ContextAction(ExecPushIntType)));
		dictionary.Add(table.ExecCallFunctionCode.Value(), new CachedRoutine(table.ExecCallFunctionCode, new ContextAction(ExecCallFunction)));
		dictionary.Add(table.ExecuteConvertToByteCode.Value(), new CachedRoutine(table.ExecuteConvertToByteCode, new ContextAction(ExecuteConvertToByte)));
		dictionary.Add(table.Opcode18.Value(), new CachedRoutine(table.Opcode18, new ContextAction(HandleOpcode18)));
		dictionary.Add(table.Opcode19.Value(), new CachedRoutine(table.Opcode19, new ContextAction(HandleOpcode19)));
		dictionary.Add(table.UnboxValueCode.Value(), new CachedRoutine(table.UnboxValueCode, new ContextAction(UnboxValue)));
		dictionary.Add(table.Opcode20.Value(), new CachedRoutine(table.Opcode20, new ContextAction(HandleOpcode20)));
		dictionary.Add(table.Opcode21.Value(), new CachedRoutine(table.Opcode21, new ContextAction(HandleOpcode21)));
		dictionary.Add(table.Opcode22.Value(), new CachedRoutine(table.Opcode22, new ContextAction(HandleOpcode22)));
		dictionary.Add(table.Opcode23.Value(), new CachedRoutine(table.Opcode23, new ContextAction(HandleOpcode23)));
		dictionary.Add(table.PushSByteTypeCode.Value(), new CachedRoutine(table.PushSByteTypeCode, new ContextAction(PushSByteType)));
		dictionary.Add(table.Opcode24.Value(), new CachedRoutine(table.Opcode24, new ContextAction(HandleOpcode24)));
		dictionary.Add(table.PushTrueCode.Value(), new CachedRoutine(table.PushTrueCode, new ContextAction(PushTrue)));
		dictionary.Add(table.ExecPushNativeIntTypeCode.Value(), new CachedRoutine(table.ExecPushNativeIntTypeCode, new ContextAction(ExecPushNativeIntType)));
		dictionary.Add(table.PushInt0Code.Value(), new CachedRoutine(table.PushInt0Code, new ContextAction(PushInt0)));
		dictionary.Add(table.ConvertToUInt64Code.Value(), new CachedRoutine(table.ConvertToUInt64Code, new ContextAction(ConvertToUInt64)));
		dictionary.Add(table.Opcode25.Value(), new CachedRoutine(table.Opcode25, new ContextAction(HandleOpcode25)));
		dictionary.Add(table.ExecuteLoadSingleDefaultCode.Value(), new CachedRoutine(table.ExecuteLoadSingleDefaultCode, new ContextAction(ExecuteLoadSingleDefault)));
		dictionary.Add(table.Opcode26.Value(), new CachedRoutine(table.Opcode26, new ContextAction(HandleOpcode26)));
		dictionary.Add(table.Opcode27.Value(), new CachedRoutine(table.Opcode27, new ContextAction(HandleOpcode27)));
		dictionary.Add(table.Opcode28.Value(), new CachedRoutine(table.Opcode28, new ContextAction(HandleOpcode28)));
		dictionary.Add(table.Opcode29.Value(), new CachedRoutine(table.Opcode29, new ContextAction(HandleOpcode29)));
		dictionary.Add(table.Opcode30.Value(), new CachedRoutine(table.Opcode30, new ContextAction(HandleOpcode30)));
		dictionary.Add(table.ConditionalBranchCode.Value(), new CachedRoutine(table.ConditionalBranchCode, new ContextAction(ConditionalBranch)));
		dictionary.Add(table.Opcode31.Value(), new CachedRoutine(table.Opcode31, new ContextAction(HandleOpcode31)));
		dictionary.Add(table.Opcode32.Value(), new CachedRoutine(table.Opcode32, new ContextAction(HandleOpcode32)));
		dictionary.Add(table.ExecRunIntTypeCode.Value(), new CachedRoutine(table.ExecRunIntTypeCode, new ContextAction(ExecRunIntType)));
		dictionary.Add(table.ExecuteBranchAlwaysCode.Value(), new CachedRoutine(table.ExecuteBranchAlwaysCode, new ContextAction(ExecuteBranchAlways)));
		dictionary.Add(table.ExecLeaveBlockCode.Value(), new CachedRoutine(table.ExecLeaveBlockCode, new ContextAction(ExecLeaveBlock)));
		dictionary.Add(table.ExecStoreFieldValueCode.Value(), new CachedRoutine(table.ExecStoreFieldValueCode, new ContextAction(ExecStoreFieldValue)));
		dictionary.Add(table.ExecLoadHandleCode.Value(), new CachedRoutine(table.ExecLoadHandleCode, new ContextAction(ExecLoadHandle)));
		dictionary.Add(table.ExecuteReturnCode.Value(), new CachedRoutine(table.ExecuteReturnCode, new ContextAction(ExecuteReturn)));
		dictionary.Add(table.ExecBranchIfTrueCode.Value(), new CachedRoutine(table.ExecBranchIfTrueCode, new ContextAction(ExecBranchIfTrue)));
		dictionary.Add(table.ExecuteLoadArgumentCode.Value(), new CachedRoutine(table.ExecuteLoadArgumentCode, new ContextAction(ExecuteLoadArgument)));
		dictionary.Add(table.Opcode33.Value(), new CachedRoutine(table.Opcode33, new ContextAction(HandleOpcode33)));
		dictionary.Add(table.Opcode34.Value(), new CachedRoutine(table.Opcode34, new ContextAction(HandleOpcode34)));
		dictionary.Add(table.Opcode35.Value(), new CachedRoutine(table.Opcode35, new ContextAction(HandleOpcode35)));
		dictionary.Add(table.ExecuteLoadTrueCode.Value(), new CachedRoutine(table.ExecuteLoadTrueCode, new ContextAction(ExecuteLoadTrue)));
		dictionary.Add(table.ExecuteDuplicateCode.Value(), new CachedRoutine(table.ExecuteDuplicateCode, new ContextAction(ExecuteDuplicate)));
		dictionary.Add(table.CallMethodCode.Value(), new CachedRoutine(table.CallMethodCode, new ContextAction(CallMethod)));
		dictionary.Add(table.Opcode36.Value(), new CachedRoutine(table.Opcode36, new ContextAction(HandleOpcode36)));
		dictionary.Add(table.ExecuteThrowNotSupportedCode.Value(), new CachedRoutine(table.ExecuteThrowNotSupportedCode, new ContextAction(ExecuteThrowNotSupported)));
		dictionary.Add(table.Opcode37.Value(), new CachedRoutine(table.Opcode37, new ContextAction(HandleOpcode37)));
		dictionary.Add(table.Opcode38.Value(), new CachedRoutine(table.Opcode38, new ContextAction(HandleOpcode38)));
		dictionary.Add(table.ExecLoadArgCode.Value(), new CachedRoutine(table.ExecLoadArgCode, new ContextAction(ExecLoadArg)));
		dictionary.Add(table.Opcode39.Value(), new CachedRoutine(table.Opcode39, new ContextAction(HandleOpcode39)));
		dictionary.Add(table.ExecRunLoopTrueCode.Value(), new CachedRoutine(table.ExecRunLoopTrueCode, new ContextAction(ExecRunLoopTrue)));
		dictionary.Add(table.Opcode40.Value(), new CachedRoutine(table.Opcode40, new ContextAction(HandleOpcode40)));
		dictionary.Add(table.ExecuteCompareEqualCode.Value(), new CachedRoutine(table.ExecuteCompareEqualCode, new ContextAction(ExecuteCompareEqual)));
		dictionary.Add(table.LoadStaticFieldCode.Value(), new CachedRoutine(table.LoadStaticFieldCode, new ContextAction(LoadStaticField)));
		dictionary.Add(table.Opcode41.Value(), new CachedRoutine(table.Opcode41, new ContextAction(HandleOpcode41)));
		dictionary.Add(table.ExecuteBinaryOpCode.Value(), new CachedRoutine(table.ExecuteBinaryOpCode, new ContextAction(ExecuteBinaryOp)));
		dictionary.Add(table.ExecuteLoadSingleTypeCode.Value(), new CachedRoutine(table.ExecuteLoadSingleTypeCode, new ContextAction(ExecuteLoadSingleType)));
		dictionary.Add(table.ExecStoreStackTopCode.Value(), new CachedRoutine(table.ExecStoreStackTopCode, new ContextAction(ExecStoreStackTop)));
		dictionary.Add(table.PushInt5Code.Value(), new CachedRoutine(table.PushInt5Code, new ContextAction(PushInt5)));
		dictionary.Add(table.Opcode42.Value(), new CachedRoutine(table.Opcode42, new ContextAction(HandleOpcode42)));
		dictionary.Add(table.ExecuteConvertToInt8CheckedCode.Value(), new CachedRoutine(table.ExecuteConvertToInt8CheckedCode, new ContextAction(ExecuteConvertToInt8Checked)));
		dictionary.Add(table.ExecCallIndirectCode.Value(), new CachedRoutine(table.ExecCallIndirectCode, new ContextAction(ExecCallIndirect)));
		dictionary.Add(table.ExecuteLoadFalseCode.Value(), new CachedRoutine(table.ExecuteLoadFalseCode, new ContextAction(ExecuteLoadFalse)));
		dictionary.Add(table.Opcode43.Value(), new CachedRoutine(table.Opcode43, new ContextAction(HandleOpcode43)));
		dictionary.Add(table.ThrowNotSupportedCode.Value(), new CachedRoutine(table.ThrowNotSupportedCode, new ContextAction(ThrowNotSupported)));
		dictionary.Add(table.ExecLoadVirtualMethodCode.Value(), new CachedRoutine(table.ExecLoadVirtualMethodCode, new ContextAction(ExecLoadVirtualMethod)));
		dictionary.Add(table.PushDoubleTypeCode.Value(), new CachedRoutine(table.PushDoubleTypeCode, new ContextAction(PushDoubleType)));
		dictionary.Add(table.Opcode44.Value(), new CachedRoutine(table.Opcode44, new ContextAction(HandleOpcode44)));
		dictionary.Add(table.ExecuteSwitchCode.Value(), new CachedRoutine(table.ExecuteSwitchCode, new ContextAction(ExecuteSwitch)));
		dictionary.Add(table.ExecuteLoadStringCode.Value(), new CachedRoutine(table.ExecuteLoadStringCode, new ContextAction(ExecuteLoadString)));
		dictionary.Add(table.ExecuteLoadInt1Code.Value(), new CachedRoutine(table.ExecuteLoadInt1Code, new ContextAction(ExecuteLoadInt1)));
		dictionary.Add(table.Opcode45.Value(), new CachedRoutine(table.Opcode45, new ContextAction(HandleOpcode45)));
		dictionary.Add(table.ExecBoolTrueCode.Value(), new CachedRoutine(table.ExecBoolTrueCode, new ContextAction(ExecBoolTrue)));
		dictionary.Add(table.Opcode46.Value(), new CachedRoutine(table.Opcode46, new ContextAction(HandleOpcode46)));
		dictionary.Add(table.ExecuteBranchIfNotEqualCode.Value(), new CachedRoutine(table.ExecuteBranchIfNotEqualCode, new ContextAction(ExecuteBranchIfNotEqual)));
		dictionary.Add(table.Opcode47.Value(), new CachedRoutine(table.Opcode47, new ContextAction(HandleOpcode47)));
		dictionary.Add(table.ExecuteConvertToInt32Code.Value(), new CachedRoutine(table.ExecuteConvertToInt32Code, new ContextAction(ExecuteConvertToInt32)));
		dictionary.Add(table.ExecCompareBranchCode.Value(), new CachedRoutine(table.ExecCompareBranchCode, new ContextAction(ExecCompareBranch)));
		dictionary.Add(table.ExecuteCompareLessThanCode.Value(), new CachedRoutine(table.ExecuteCompareLessThanCode, new ContextAction(ExecuteCompareLessThan)));
		dictionary.Add(table.Opcode48.Value(), new CachedRoutine(table.Opcode48, new ContextAction(HandleOpcode48)));
		dictionary.Add(table.ExecuteRemainderCode.Value(), new CachedRoutine(table.ExecuteRemainderCode, new ContextAction(ExecuteRemainder)));
		dictionary.Add(table.JumpToCode.Value(), new CachedRoutine(table.JumpToCode, new ContextAction(JumpTo)));
		dictionary.Add(table.ExecConvertToNativeIntCode.Value(), new CachedRoutine(table.ExecConvertToNativeIntCode, new ContextAction(ExecConvertToNativeInt)));
		dictionary.Add(table.ExecNewArrayOfTypeCode.Value(), new CachedRoutine(table.ExecNewArrayOfTypeCode, new ContextAction(ExecNewArrayOfType)));
		dictionary.Add(table.ExecuteLoadInt0Code.Value(), new CachedRoutine(table.ExecuteLoadInt0Code, new ContextAction(ExecuteLoadInt0)));
		dictionary.Add(table.ExecBoxTypeCode.Value(), new CachedRoutine(table.ExecBoxTypeCode, new ContextAction(ExecBoxType)));
		dictionary.Add(table.ExecuteConvertToUInt64Code.Value(), new CachedRoutine(table.ExecuteConvertToUInt64Code, new ContextAction(ExecuteConvertToUInt64)));
		dictionary.Add(table.PushInt3Code.Value(), new CachedRoutine(table.PushInt3Code, new ContextAction(PushInt3)));
		dictionary.Add(table.ExecRunNestedCode.Value(), new CachedRoutine(table.ExecRunNestedCode, new ContextAction(ExecRunNested)));
		dictionary.Add(table.PushInt8Code.Value(), new CachedRoutine(table.PushInt8Code, new ContextAction(PushInt8)));
		dictionary.Add(table.Opcode49.Value(), new CachedRoutine(table.Opcode49, new ContextAction(HandleOpcode49)));
		dictionary.Add(table.ExecApplyBinaryCheckedCode.Value(), new CachedRoutine(table.ExecApplyBinaryCheckedCode, new ContextAction(ExecApplyBinaryChecked)));
		dictionary.Add(table.Opcode50.Value(), new CachedRoutine(table.Opcode50, new ContextAction(HandleOpcode50)));
		dictionary.Add(table.ExecuteLoadArgZeroCode.Value(), new CachedRoutine(table.ExecuteLoadArgZeroCode, new ContextAction(ExecuteLoadArgZero)));
		dictionary.Add(table.LeaveBlockCode.Value(), new CachedRoutine(table.LeaveBlockCode, new ContextAction(LeaveBlock)));
		dictionary.Add(table.ExecuteDupCode.Value(), new CachedRoutine(table.ExecuteDupCode, new ContextAction(ExecuteDup)));
		dictionary.Add(table.ExecuteLoadTokenValueCode.Value(), new CachedRoutine(table.ExecuteLoadTokenValueCode, new ContextAction(ExecuteLoadTokenValue)));
		dictionary.Add(table.Opcode51.Value(), new CachedRoutine(table.Opcode51, new ContextAction(HandleOpcode51)));
		dictionary.Add(table.Opcode52.Value(), new CachedRoutine(table.Opcode52, new ContextAction(HandleOpcode52)));
		dictionary.Add(table.ExecuteLoadFloatCode.Value(), new CachedRoutine(table.ExecuteLoadFloatCode, new ContextAction(ExecuteLoadFloat)));
		dictionary.Add(table.ExecJumpToOffsetCode.Value(), new CachedRoutine(table.ExecJumpToOffsetCode, new ContextAction(ExecJumpToOffset)));
		dictionary.Add(table.ExecuteLoadArgument2Code.Value(), new CachedRoutine(table.ExecuteLoadArgument2Code, new ContextAction(ExecuteLoadArgument2)));
		dictionary.Add(table.PushSizeOfCode.Value(), new CachedRoutine(table.PushSizeOfCode, new ContextAction(PushSizeOf)));
		dictionary.Add(table.ExecuteStoreStaticFieldCode.Value(), new CachedRoutine(table.ExecuteStoreStaticFieldCode, new ContextAction(ExecuteStoreStaticField)));
		dictionary.Add(table.ExecuteLoadLocalCode.Value(), new CachedRoutine(table.ExecuteLoadLocalCode, new ContextAction(ExecuteLoadLocal)));
		dictionary.Add(table.ExecuteLoadDoubleTypeCode.Value(), new CachedRoutine(table.ExecuteLoadDoubleTypeCode, new ContextAction(ExecuteLoadDoubleType)));
		dictionary.Add(table.ExecPushIntTokenCode.Value(), new CachedRoutine(table.ExecPushIntTokenCode, new ContextAction(ExecPushIntToken)));
		dictionary.Add(table.ExecuteBranchFalseCode.Value(), new CachedRoutine(table.ExecuteBranchFalseCode, new ContextAction(ExecuteBranchFalse)));
		dictionary.Add(table.Opcode53.Value(), new CachedRoutine(table.Opcode53, new ContextAction(HandleOpcode53)));
		dictionary.Add(table.PushValueCode.Value(), new CachedRoutine(table.PushValueCode, new ContextAction(PushValue)));
		dictionary.Add(table.Opcode54.Value(), new CachedRoutine(table.Opcode54, new ContextAction(HandleOpcode54)));
		dictionary.Add(table.ExecuteLeaveCode.Value(), new CachedRoutine(table.ExecuteLeaveCode, new ContextAction(ExecuteLeave)));
		dictionary.Add(table.SetRefFlagCode.Value(), new CachedRoutine(table.SetRefFlagCode, new ContextAction(SetRefFlag)));
		dictionary.Add(table.Opcode55.Value(), new CachedRoutine(table.Opcode55, new ContextAction(HandleOpcode55)));
		dictionary.Add(table.Opcode56.Value(), new CachedRoutine(table.Opcode56, new ContextAction(HandleOpcode56)));
		dictionary.Add(table.ExecuteLoadSByteDefaultCode.Value(), new CachedRoutine(table.ExecuteLoadSByteDefaultCode, new ContextAction(ExecuteLoadSByteDefault)));
		dictionary.Add(table.ExecConvertToFloatCode.Value(), new CachedRoutine(table.ExecConvertToFloatCode, new ContextAction(ExecConvertToFloat)));
		dictionary.Add(table.CastOrThrowCode.Value(), new CachedRoutine(table.CastOrThrowCode, new ContextAction(CastOrThrow)));
		dictionary.Add(table.Opcode57.Value(), new CachedRoutine(table.Opcode57, new ContextAction(HandleOpcode57)));
		dictionary.Add(table.Opcode58.Value(), new CachedRoutine(table.Opcode58, new ContextAction(HandleOpcode58)));
		dictionary.Add(table.ExecNoOpCode.Value(), new CachedRoutine(table.ExecNoOpCode, new ContextAction(ExecNoOp)));
		dictionary.Add(table.ExecSetDeclaringTypeCode.Value(), new CachedRoutine(table.ExecSetDeclaringTypeCode, new ContextAction(ExecSetDeclaringType)));
		dictionary.Add(table.PushInt1Code.Value(), new CachedRoutine(table.PushInt1Code, new ContextAction(PushInt1)));
		dictionary.Add(table.ExecuteNopCode.Value(), new CachedRoutine(table.ExecuteNopCode, new ContextAction(ExecuteNop)));
		dictionary.Add(table.Opcode59.Value(), new CachedRoutine(table.Opcode59, new ContextAction(HandleOpcode59)));
		dictionary.Add(table.ExecBreakCode.Value(), new CachedRoutine(table.ExecBreakCode, new ContextAction(ExecBreak)));
		dictionary.Add(table.ConvertToSByteCode.Value(), new CachedRoutine(table.ConvertToSByteCode, new ContextAction(ConvertToSByte)));
		dictionary.Add(table.Opcode60.Value(), new CachedRoutine(table.Opcode60, new ContextAction(HandleOpcode60)));
		dictionary.Add(table.Opcode61.Value(), new CachedRoutine(table.Opcode61, new ContextAction(HandleOpcode61)));
		dictionary.Add(table.Opcode62.Value(), new CachedRoutine(table.Opcode62, new ContextAction(HandleOpcode62)));
		dictionary.Add(table.ExecNewArrayCode.Value(), new CachedRoutine(table.ExecNewArrayCode, new ContextAction(ExecNewArray)));
		dictionary.Add(table.PushLongTypeCode.Value(), new CachedRoutine(table.PushLongTypeCode, new ContextAction(PushLongType)));
		dictionary.Add(table.ExecuteLoadInt16TypeCode.Value(), new CachedRoutine(table.ExecuteLoadInt16TypeCode, new ContextAction(ExecuteLoadInt16Type)));
		dictionary.Add(table.ExecuteFinalizeCode.Value(), new CachedRoutine(table.ExecuteFinalizeCode, new ContextAction(ExecuteFinalize)));
		dictionary.Add(table.ExecRunChildCode.Value(), new CachedRoutine(table.ExecRunChildCode, new ContextAction(ExecRunChild)));
		dictionary.Add(table.ExecuteTailPrefixCode.Value(), new CachedRoutine(table.ExecuteTailPrefixCode, new ContextAction(ExecuteTailPrefix)));
		dictionary.Add(table.Opcode63.Value(), new CachedRoutine(table.Opcode63, new ContextAction(HandleOpcode63)));
		dictionary.Add(table.ExecuteRetBranchCode.Value(), new CachedRoutine(table.ExecuteRetBranchCode, new ContextAction(ExecuteRetBranch)));
		dictionary.Add(table.Opcode64.Value(), new CachedRoutine(table.Opcode64, new ContextAction(HandleOpcode64)));
		dictionary.Add(table.ExecuteConvertToFloat64Code.Value(), new CachedRoutine(table.ExecuteConvertToFloat64Code, new ContextAction(ExecuteConvertToFloat64)));
		dictionary.Add(table.Opcode65.Value(), new CachedRoutine(table.Opcode65, new ContextAction(HandleOpcode65)));
		dictionary.Add(table.ExecuteStoreFieldCode.Value(), new CachedRoutine(table.ExecuteStoreFieldCode, new ContextAction(ExecuteStoreField)));
		dictionary.Add(table.ReturnFromMethodCode.Value(), new CachedRoutine(table.ReturnFromMethodCode, new ContextAction(ReturnFromMethod)));
		dictionary.Add(table.BranchIfZeroCode.Value(), new CachedRoutine(table.BranchIfZeroCode, new ContextAction(BranchIfZero)));
		dictionary.Add(table.ExecuteLoadVoidCode.Value(), new CachedRoutine(table.ExecuteLoadVoidCode, new ContextAction(ExecuteLoadVoid)));
		dictionary.Add(table.Opcode66.Value(), new CachedRoutine(table.Opcode66, new ContextAction(HandleOpcode66)));
		dictionary.Add(table.Opcode67.Value(), new CachedRoutine(table.Opcode67, new ContextAction(HandleOpcode67)));
		dictionary.Add(table.ConvertToInt64Code.Value(), new CachedRoutine(table.ConvertToInt64Code, new ContextAction(ConvertToInt64)));
		dictionary.Add(table.Opcode68.Value(), new CachedRoutine(table.Opcode68, new ContextAction(HandleOpcode68)));
		dictionary.Add(table.Opcode69.Value(), new CachedRoutine(table.Opcode69, new ContextAction(HandleOpcode69)));
		dictionary.Add(table.ExecuteLoadBoolFalseCode.Value(), new CachedRoutine(table.ExecuteLoadBoolFalseCode, new ContextAction(ExecuteLoadBoolFalse)));
		dictionary.Add(table.PushTypeHandleCode.Value(), new CachedRoutine(table.PushTypeHandleCode, new ContextAction(PushTypeHandle)));
		dictionary.Add(table.Opcode70.Value(), new CachedRoutine(table.Opcode70, new ContextAction(HandleOpcode70)));
		dictionary.Add(table.PushArrayLengthCode.Value(), new CachedRoutine(table.PushArrayLengthCode, new ContextAction(PushArrayLength)));
		dictionary.Add(table.Opcode71.Value(), new CachedRoutine(table.Opcode71, new ContextAction(HandleOpcode71)));
		dictionary.Add(table.ExecStoreFieldCode.Value(), new CachedRoutine(table.ExecStoreFieldCode, new ContextAction(ExecStoreField)));
		dictionary.Add(table.SetEndFinallyCode.Value(), new CachedRoutine(table.SetEndFinallyCode, new ContextAction(SetEndFinally)));
		dictionary.Add(table.Opcode72.Value(), new CachedRoutine(table.Opcode72, new ContextAction(HandleOpcode72)));
		dictionary.Add(table.Opcode73.Value(), new CachedRoutine(table.Opcode73, new ContextAction(HandleOpcode73)));
		dictionary.Add(table.ExecuteStoreArrayElementCode.Value(), new CachedRoutine(table.ExecuteStoreArrayElementCode, new ContextAction(ExecuteStoreArrayElement)));
		dictionary.Add(table.Opcode74.Value(), new CachedRoutine(table.Opcode74, new ContextAction(HandleOpcode74)));
		dictionary.Add(table.Opcode75.Value(), new CachedRoutine(table.Opcode75, new ContextAction(HandleOpcode75)));
		dictionary.Add(table.PushMethodHandleCode.Value(), new CachedRoutine(table.PushMethodHandleCode, new ContextAction(PushMethodHandle)));
		dictionary.Add(table.UnsupportedOpcode2Code.Value(), new CachedRoutine(table.UnsupportedOpcode2Code, new ContextAction(UnsupportedOpcode2)));
		return dictionary;
	}

	private static void ExecuteRetBranch(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ApplyOperation(6);
	}

	private static void ExecuteCallMethod(ILInterpreter interpreter, ValueWrapper operand)
	{
		// The method to call is taken from the stack, not from the operand.
		MethodBase method = ((MethodItem)interpreter.PopValue()).Method();
		interpreter.InvokeMethod(method, false);
	}

	/// <summary>
	/// Creates one entry for each emitter segment, in segment order. Each entry has a null value
	/// and carries the type resolved from its segment.
	/// </summary>
	private ValueWrapper[] BuildExceptionClauses()
	{
		IntHolder[] segments = Emitter.GetSegments();
		int num = segments.Length;
		ValueWrapper[] array = new ValueWrapper[num];
		for (int i = 0; i < num; i++)
		{
			array[i] = ValueWrapper.Wrap(null, ResolveType(segments[i].GetValue(), false));
		}
		return array;
	}

	/// <summary>
	/// Because of Conditional("DEBUG"), calls to this method, including evaluation of their
	/// arguments, are removed from builds that do not define DEBUG.
	/// </summary>
	[Conditional("DEBUG")]
	private void TraceValue(object value)
	{
	}

	/// <summary>
	/// Runs the static constructor of the associated type only when flag eight is set. A type that
	/// cannot be resolved is skipped silently rather than failing the call. The runtime runs a
	/// given class constructor at most once, however many times this is reached.
	/// </summary>
	private void RunClassConstructorIfNeeded()
	{
		if (!Emitter.HasFlagEight())
		{
			return;
		}
		Type type;
		try
		{
			type = ResolveType(Emitter.GetPosition(), false);
		}
		catch (InvalidOperationException)
		{
			type = null;
		}
		if ((object)type != null)
		{
			RuntimeHelpers.RunClassConstructor(type.TypeHandle);
		}
	}

	/// <summary>
	/// Builds a readable signature from the declaring type, the member text and its parameter
	/// types. A parameter type that cannot be resolved yields a null entry, and string.Join renders
	/// that as an empty string.
	/// </summary>
	private string DescribeSignature(SegmentState state)
	{
		Type type = ResolveType(state.GetPosition(), false);
		CounterState[] array = state.GetValues();
		string[] array2 = new string[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			CounterState item = array[i];
			array2[i] = ResolveType(item.GetCount(), false)?.FullName;
		}
		string value = string.Join(StringResolver.GetString(-1069084250), array2);
		return type.FullName + StringResolver.GetString(-1069082034) + state.GetText() + StringResolver.GetString(-1069084227) + value + StringResolver.GetString(-1069084235);
	}

	/// <summary>
	/// The popped value is merged into the existing slot object, not swapped in as a new object.
	/// The slot object is therefore the same before and after.
	/// </summary>
	private void ExecuteLocalStore(int index)
	{
		ValueWrapper val = PopValue();
		ValueWrapper slot = localSlots[index];
		slot.Merge(val);
	}

	/// <summary>
	/// Pops the right operand and then the left one. The pending offset is set only when the
	/// condition holds; otherwise execution falls through.
	/// </summary>
	private static void ExecuteDup(ILInterpreter interpreter, ValueWrapper operand)
	{
		ValueWrapper right = interpreter.PopValue();
		if (EvaluateCondition(interpreter.PopValue(), right))
		{
			// The operand carries the branch target as an unsigned 32-bit offset.
			uint offset = ((UnsignedValue)operand).GetValue4();
			interpreter.SetPendingOffset(offset);
		}
	}

	/// <summary>
	/// The right operand is on top of the stack, so it is popped first. The left operand is popped
	/// second and passed first to the comparison.
	/// </summary>
	private void ExecuteCompare(bool checkOverflow, bool unsigned)
	{
		ValueWrapper val = PopValue();
		ValueWrapper arg = PopValue();
		Push(CompareOperands(arg, val, checkOverflow, unsigned));
	}

	private static void ExecuteBranchTrue(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.DispatchCall(true);
	}

	/// <summary>
	/// The comparison delegate is created once and cached, so later sorts reuse it instead of
	/// allocating a new one. The sort is stable, so handlers that compare equal keep their existing
	/// order.
	/// </summary>
	private void SetBranchTarget()
	{
		Comparison<BoxDimensions> sort = SortCache.CachedComparison ?? (SortCache.CachedComparison = SortCache.Instance.CompareEntries);
		StableSort(Handlers, sort);
	}

	/// <summary>
	/// Writes a value through a reference-like stack entry. The type code of the target selects how
	/// the write happens: a wrapped item, an argument slot, a field reference, or a typed location.
	/// Any other code throws ArgumentOutOfRangeException.
	/// </summary>
	private void ExecuteStore(ValueBase target, ValueWrapper value)
	{
		switch (target.GetTypeCode())
		{
		case 5:
		{
			CopyableWrapper wrapper = (CopyableWrapper)target;
			ValueWrapper item = wrapper.GetWrappedItem();
			item.Merge(value);
			break;
		}
		case 6:
			ValueArray[((ArgumentOperand)target).Value()].Merge(value);
			break;
		case 21:
		{
			FieldReferenceNode node = (FieldReferenceNode)target;
			FieldInfo field = node.GetFieldInfo();
			// The incoming value is converted to the field's declared type before
			// FieldInfo.SetValue is called, so a widened stack value such as an int can be stored
			// into a narrower field.
			ValueWrapper converted = ValueWrapper.Wrap(value.GetValue5(), field.FieldType);
			field.SetValue(node.GetTarget(), converted.GetValue5());
			ValueBase next = node.GetNext();
			// With a struct field, SetValue only updates the boxed copy held by the node. That box
			// is then written back through the parent reference so the change reaches the real
			// storage. Nested struct fields repeat this one level at a time through recursion.
			if (next != null && field.DeclaringType.IsValueType)
			{
				ExecuteStore(next, ValueWrapper.Wrap(node.GetTarget(), null));
			}
			break;
		}
		case 4:
		case 14:
		{
			TypedBase typed = (TypedBase)target;
			// As with fields, the value is first converted to the location's bound type, and only
			// then written.
			ValueWrapper converted = ValueWrapper.Wrap(value.GetValue5(), typed.GetBoundType());
			typed.WriteValue(converted.GetValue5());
			break;
		}
		default:
			throw new ArgumentOutOfRangeException();
		}
	}

	private static void ThrowNotSupported(ILInterpreter interpreter, ValueWrapper operand)
	{
		throw new NotSupportedException(StringResolver.GetString(-1069081903));
	}

	/// <summary>
	/// Pushes the operand itself onto the stack unchanged.
	/// </summary>
	private static void ExecuteNop(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.Push(operand);
	}

	private static void ExecuteBranchAlways(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ApplyOperation(true);
	}

	/// <summary>
	/// Left shift for int, long and enum operands. An enum value is first turned into an int or
	/// long, depending on its underlying type. An enum shift amount is turned into an int. Any
	/// other pairing throws InvalidOperationException.
	/// </summary>
	private ValueWrapper ExecuteShift(ValueWrapper value, ValueWrapper amount)
	{
		if (value.GetTypeCode() == 1)
		{
			if (amount.GetTypeCode() == 1)
			{
				int num = ((IntValue)value).GetValue2();
				int num2 = ((IntValue)amount).GetValue2();
				// C# masks the shift count to 5 bits for int and 6 bits for long. For example, an
				// int 1 shifted by 33 gives 2, not 0.
				return new IntValue(num << num2);
			}
			if (amount.GetTypeCode() == 13)
			{
				return ExecuteShift(value, new IntValue(Convert.ToInt32(amount.GetValue5())));
			}
		}
		if (value.GetTypeCode() == 26)
		{
			if (amount.GetTypeCode() == 1)
			{
				long num3 = ((LongValue)value).GetLongValue();
				int num4 = ((IntValue)amount).GetValue2();
				return new LongValue(num3 << num4);
			}
			if (amount.GetTypeCode() == 13)
			{
				return ExecuteShift(value, new IntValue(Convert.ToInt32(amount.GetValue5())));
			}
		}
		if (value.GetTypeCode() == 13)
		{
			Type type = Enum.GetUnderlyingType(value.GetValue5().GetType());
			// Enums with a 64-bit underlying type take the long path so their high bits are kept.
			// All other enums are narrowed to int.
			if (type == typeof(long) || type == typeof(ulong))
			{
				return ExecuteShift(new LongValue(Convert.ToInt64(value.GetValue5())), amount);
			}
			return ExecuteShift(new IntValue(Convert.ToInt32(value.GetValue5())), amount);
		}
		throw new InvalidOperationException();
	}

	/// <summary>
	/// Pushes a clone, so later writes to the local slot do not change a value already on the
	/// stack.
	/// </summary>
	private void ExecuteLocalLoad(int index)
	{
		Push(localSlots[index].Clone());
	}

	/// <summary>
	/// Pops a reference, reads the value it points to, and pushes that value converted to the given
	/// type.
	/// </summary>
	private void ExecuteTypeOf(Type type)
	{
		ValueBase reference = (ValueBase)PopValue();
		Push(ValueWrapper.Wrap(Dereference(reference).GetValue5(), type));
	}

	/// <summary>
	/// Invokes a resolved method either through reflection or through a compiled delegate cached
	/// under the method plus the virtual-call flag. A method keeps going through reflection until
	/// it has been called 50 times without a cached delegate. Some calls are always compiled
	/// because reflection cannot express them.
	/// </summary>
	private static object InvokeMethod(MethodBase method, object target, object[] arguments, bool virtualCall)
	{
		// When interop is unsupported, every call goes through reflection and the call counter is
		// never touched.
		if (!InteropConfig.IsSupported)
		{
			return InvokeReflection(method, target, arguments);
		}
		MethodKey key = new MethodKey(method, virtualCall);
		CompiledDelegate compiled = GetConverter(key);
		if (compiled == null)
		{
			// MethodTokens is shared by all threads, so every read and write of a call count
			// happens under its lock. The lock is released before compiling, so compilation never
			// runs while the lock is held.
			Dictionary<MethodBase, int> syncRoot = MethodTokens;
			bool compile;
			Monitor.Enter(syncRoot);
			try
			{
				int value;
				// A method not yet in the map reads as 0. Each call below the threshold adds 1, so
				// the 51st reflective call is the one that switches to compiling.
				MethodTokens.TryGetValue(method, out value);
				compile = value >= 50;
				if (!compile)
				{
					MethodTokens[method] = value + 1;
				}
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
			// These conditions force compilation even below the threshold. A non-virtual call to
			// an instance method with a null target cannot go through MethodBase.Invoke, which
			// would need a target. Security-transparency checks and vararg calling conventions are
			// also routed to the compiled path.
			compile = compile
				|| (!virtualCall && target == null && !method.IsStatic && !method.IsConstructor)
				|| CheckSecurityTransparency(method)
				|| (method.CallingConvention & CallingConventions.Any) == CallingConventions.VarArgs;
			if (!compile)
			{
				return InvokeReflection(method, target, arguments);
			}
			// Once a delegate exists, the counter entry is dropped. Later calls find the delegate
			// through GetConverter and never reach the counting block.
			compiled = GetCompiledDelegate(key);
			syncRoot = MethodTokens;
			Monitor.Enter(syncRoot);
			try
			{
				MethodTokens.Remove(method);
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}
		return compiled(target, arguments);
	}

	private static void ExecuteLoadFloat(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ConvertTopTo(typeof(float));
	}

	private static void ExecuteReturn(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.StoreFieldValue();
	}

	/// <summary>
	/// Resolves the operand as a string token and pushes the resulting string wrapped as a stack
	/// value.
	/// </summary>
	private static void ExecuteLoadString(ILInterpreter interpreter, ValueWrapper operand)
	{
		IntValue obj = (IntValue)operand;
		int token = obj.GetValue2();
		string value = interpreter.ResolveStringToken(token);
		StringValueOption option = new StringValueOption();
		option.SetValue(value);
		interpreter.Push(option);
	}

	/// <summary>
	/// Subtracts Position so that a following GetCurrentOffset returns exactly the offset passed in
	/// here.
	/// </summary>
	private void SetStackOffset(long offset)
	{
		CurrentBody.GetSource().SetOffset(offset - Position);
	}

	private static void ExecuteLoadByte(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteTypeOf(typeof(byte));
	}

	/// <summary>
	/// Pushes the popped value as a long. Int, long, enum and double sources are accepted, and
	/// other sources throw InvalidOperationException.
	/// </summary>
	private void ExecuteConvertToInt64(bool checkOverflow)
	{
		ValueWrapper val = PopValue();
		int num = val.GetTypeCode();
		long num2;
		switch (num)
		{
		default:
			throw new InvalidOperationException();
		case 1:
			num2 = (checkOverflow ? ((long)((IntValue)val).GetValue2()) : ((long)((IntValue)val).GetValue2()));
			break;
		case 26:
			num2 = (checkOverflow ? ((LongValue)val).GetLongValue() : ((LongValue)val).GetLongValue());
			break;
		case 13:
			// Enum values go through ulong and are then cast to long. With checking on, a ulong
			// above long.MaxValue throws OverflowException; with checking off, it wraps to a
			// negative value.
			num2 = (checkOverflow ? checked((long)Convert.ToUInt64(((EnumPropertyValue)val).GetEnumValue())) : unchecked((long)Convert.ToUInt64(((EnumPropertyValue)val).GetEnumValue())));
			break;
		case 20:
			// A checked conversion of a double throws OverflowException when the value is NaN or
			// outside the long range. An unchecked conversion truncates toward zero, so -2.7
			// becomes -2.
			num2 = (checkOverflow ? checked((long)((DoubleValue)val).GetNumber()) : unchecked((long)((DoubleValue)val).GetNumber()));
			break;
		}
		LongValue obj = new LongValue();
		obj.SetLongValue(num2);
		Push(obj);
	}

	private static void ThrowUnsupportedOp(ILInterpreter interpreter, ValueWrapper operand)
	{
		throw new NotSupportedException(StringResolver.GetString(-1069081274));
	}

	/// <summary>
	/// Uses the same operand order as ExecuteCompare: the right operand is popped first and the
	/// left operand second.
	/// </summary>
	private void ExecuteCompareUnsigned(bool checkOverflow, bool unsigned)
	{
		ValueWrapper val = PopValue();
		ValueWrapper arg = PopValue();
		Push(CompareOperandsUnsigned(arg, val, checkOverflow, unsigned));
	}

	private static void ExecutePop(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.StoreFieldValue();
	}

	/// <summary>
	/// Unlike ExecuteCallMethod, here the callee comes from the operand's method token.
	/// </summary>
	private static void ExecuteCallVirtual(ILInterpreter interpreter, ValueWrapper operand)
	{
		IntValue obj = (IntValue)operand;
		MethodBase method = interpreter.ResolveMethodToken(obj.GetValue2());
		interpreter.InvokeMethod(method, false);
	}

	/// <summary>
	/// Covers an instance method that has the resolved name and a by-ref return type, called with
	/// integer arguments. Instead of invoking it, this builds an ArrayValue reference to the
	/// element of the target array at those indices. A return of true means the call was handled
	/// here and result holds that reference. A return of false leaves result untouched.
	/// </summary>
	private bool InvokeWithFallback(MethodBase method, object target, ref object result, object[] arguments)
	{
		if (!method.IsStatic && method.Name == StringResolver.GetString(-1069080880))
		{
			MethodInfo info = method as MethodInfo;
			if ((object)info != null)
			{
				Type type = info.ReturnType;
				if (type.IsByRef)
				{
					type = type.GetElementType();
					int num = arguments.Length;
					// Only the first argument is type-checked. Every argument is then cast to int,
					// so a non-int argument after the first throws InvalidCastException.
					if (num >= 1 && arguments[0] is int)
					{
						int[] array = new int[num];
						for (int i = 0; i < num; i++)
						{
							array[i] = (int)arguments[i];
						}
						ArrayValue element = new ArrayValue();
						element.Items((Array)target);
						element.SetIndices(array);
						element.SetBoundType(type);
						result = element;
						return true;
					}
				}
			}
		}
		return false;
	}
}
