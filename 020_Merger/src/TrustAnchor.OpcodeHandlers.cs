using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

internal sealed partial class TrustAnchor
{
  /// <summary>
  /// The operand carries a token that GetMethodBase resolves to the method being called.
  /// </summary>
  private void ExecuteCall(ValueBase operand) {
    ShortValue token=(ShortValue)operand;
    MethodBase method=GetMethodBase(token.GetValue());
    this.InvokeMethod(method,false);
  }
  /// <summary>
  /// Stores into an array whose element is narrowed by this instruction. Values are popped in
  /// reverse of push order: value first, then the index, then the array.
  /// </summary>
  private void StoreArrayElement3(ValueBase operand) {
    object value=PopStack().GetObject();
    // The index is read after the value is popped and before the array is popped. This matches a
    // stack pushed as array, index, value.
    long index=ReadNativeOffset();
    Array array=(Array)PopStack().GetObject();
    Type elementType=array.GetType().GetElementType();
    // Type objects are compared by reference. Each runtime type has one Type instance, so an exact
    // match is needed and a derived or enum type does not match here.
    if (object.ReferenceEquals(elementType,typeof(short))) {
      ValueBase shortValue=ValueConverter.Create(value,typeof(short));
      ((short[])array)[index]=(short)shortValue.GetObject();
      return;
    }
    if (object.ReferenceEquals(elementType,typeof(ushort))) {
      ValueBase ushortValue=ValueConverter.Create(value,typeof(ushort));
      ((ushort[])array)[index]=(ushort)ushortValue.GetObject();
      return;
    }
    if (object.ReferenceEquals(elementType,typeof(char))) {
      ValueBase charValue=ValueConverter.Create(value,typeof(char));
      ((char[])array)[index]=(char)charValue.GetObject();
      return;
    }
    // Enum arrays are written through SetArrayValue with the enum's own type, so the value is not
    // converted to short first.
    if (elementType.IsEnum) {
      this.SetArrayValue(elementType,value,index,array);
      return;
    }
    // Any element type not matched above falls back to a short conversion before SetArrayValue.
    this.SetArrayValue(typeof(short),value,index,array);
  }
  /// <summary>
  /// Maps each instruction id to its descriptor and handler. The collection initializer calls Add,
  /// so two instructions with the same id throw ArgumentException when the table is built. A
  /// capacity of 256 avoids resizing while the table fills.
  /// </summary>
  private Dictionary<int, CallSiteInfo> BuildOpcodeHandlers() {
    return new Dictionary<int, CallSiteInfo>(256)
    {
      { context2.ExecuteBranchNotEqualInstruction.GetId(), new CallSiteInfo(context2.ExecuteBranchNotEqualInstruction, new HandlerDelegate(ExecuteBranchNotEqual)) },
      { context2.LoadConstantFromTableInstruction.GetId(), new CallSiteInfo(context2.LoadConstantFromTableInstruction, new HandlerDelegate(LoadConstantFromTable)) },
      { context2.ExecuteCallInstruction.GetId(), new CallSiteInfo(context2.ExecuteCallInstruction, new HandlerDelegate(ExecuteCall)) },
      { context2.ExecutePushNullInstruction.GetId(), new CallSiteInfo(context2.ExecutePushNullInstruction, new HandlerDelegate(ExecutePushNull)) },
      { context2.ExecuteDivideInstruction.GetId(), new CallSiteInfo(context2.ExecuteDivideInstruction, new HandlerDelegate(ExecuteDivide)) },
      { context2.PushSizeOfInstruction.GetId(), new CallSiteInfo(context2.PushSizeOfInstruction, new HandlerDelegate(PushSizeOf)) },
      { context2.ConvertToSingleInstruction.GetId(), new CallSiteInfo(context2.ConvertToSingleInstruction, new HandlerDelegate(ConvertToSingle)) },
      { context2.ComparePlainInstruction.GetId(), new CallSiteInfo(context2.ComparePlainInstruction, new HandlerDelegate(ComparePlain)) },
      { context2.LoadSlotValueInstruction.GetId(), new CallSiteInfo(context2.LoadSlotValueInstruction, new HandlerDelegate(LoadSlotValue)) },
      { context2.ExecuteSByteStoreInstruction.GetId(), new CallSiteInfo(context2.ExecuteSByteStoreInstruction, new HandlerDelegate(ExecuteSByteStore)) },
      { context2.PushShiftRightInstruction.GetId(), new CallSiteInfo(context2.PushShiftRightInstruction, new HandlerDelegate(PushShiftRight)) },
      { context2.ExecuteConvertUInt32Instruction.GetId(), new CallSiteInfo(context2.ExecuteConvertUInt32Instruction, new HandlerDelegate(ExecuteConvertUInt32)) },
      { context2.PushSecondLocalInstruction.GetId(), new CallSiteInfo(context2.PushSecondLocalInstruction, new HandlerDelegate(PushSecondLocal)) },
      { context2.ExecuteCheckedLessThanInstruction.GetId(), new CallSiteInfo(context2.ExecuteCheckedLessThanInstruction, new HandlerDelegate(ExecuteCheckedLessThan)) },
      { context2.PushFieldAddressInstruction.GetId(), new CallSiteInfo(context2.PushFieldAddressInstruction, new HandlerDelegate(PushFieldAddress)) },
      { context2.LoadTypeByIndexInstruction.GetId(), new CallSiteInfo(context2.LoadTypeByIndexInstruction, new HandlerDelegate(LoadTypeByIndex)) },
      { context2.BranchIfBitsSetInstruction.GetId(), new CallSiteInfo(context2.BranchIfBitsSetInstruction, new HandlerDelegate(BranchIfBitsSet)) },
      { context2.ExecuteCheckedPushInt64Instruction.GetId(), new CallSiteInfo(context2.ExecuteCheckedPushInt64Instruction, new HandlerDelegate(ExecuteCheckedPushInt64)) },
      { context2.ExecuteUnsupportedInstruction.GetId(), new CallSiteInfo(context2.ExecuteUnsupportedInstruction, new HandlerDelegate(ExecuteUnsupported)) },
      { context2.PushComparisonInstruction.GetId(), new CallSiteInfo(context2.PushComparisonInstruction, new HandlerDelegate(PushComparison)) },
      { context2.BinaryCompareOperationInstruction.GetId(), new CallSiteInfo(context2.BinaryCompareOperationInstruction, new HandlerDelegate(BinaryCompareOperation)) },
      { context2.PushZeroInstruction.GetId(), new CallSiteInfo(context2.PushZeroInstruction, new HandlerDelegate(PushZero)) },
      { context2.ExecuteLoadReturnInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadReturnInstruction, new HandlerDelegate(ExecuteLoadReturn)) },
      { context2.ComparePairsInstruction.GetId(), new CallSiteInfo(context2.ComparePairsInstruction, new HandlerDelegate(ComparePairs)) },
      { context2.ExecuteLoadArgumentValueInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadArgumentValueInstruction, new HandlerDelegate(ExecuteLoadArgumentValue)) },
      { context2.ExecuteByteTypeInstruction.GetId(), new CallSiteInfo(context2.ExecuteByteTypeInstruction, new HandlerDelegate(ExecuteByteType)) },
      { context2.ExecutePushOneInstruction.GetId(), new CallSiteInfo(context2.ExecutePushOneInstruction, new HandlerDelegate(ExecutePushOne)) },
      { context2.ExecutePushFourInstruction.GetId(), new CallSiteInfo(context2.ExecutePushFourInstruction, new HandlerDelegate(ExecutePushFour)) },
      { context2.PopValueInstruction.GetId(), new CallSiteInfo(context2.PopValueInstruction, new HandlerDelegate(PopValue)) },
      { context2.CallMethodOperandInstruction.GetId(), new CallSiteInfo(context2.CallMethodOperandInstruction, new HandlerDelegate(CallMethodOperand)) },
      { context2.ExecutePushSevenInstruction.GetId(), new CallSiteInfo(context2.ExecutePushSevenInstruction, new HandlerDelegate(ExecutePushSeven)) },
      { context2.PushLongType2Instruction.GetId(), new CallSiteInfo(context2.PushLongType2Instruction, new HandlerDelegate(PushLongType2)) },
      { context2.ExecuteLoadTypeInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadTypeInstruction, new HandlerDelegate(ExecuteLoadType)) },
      { context2.PushLongTypeInstruction.GetId(), new CallSiteInfo(context2.PushLongTypeInstruction, new HandlerDelegate(PushLongType)) },
      { context2.PushNegatedInstruction.GetId(), new CallSiteInfo(context2.PushNegatedInstruction, new HandlerDelegate(PushNegated)) },
      { context2.ExecuteLoadArgumentInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadArgumentInstruction, new HandlerDelegate(ExecuteLoadArgument)) },
      { context2.ConvertToUInt16CheckedInstruction.GetId(), new CallSiteInfo(context2.ConvertToUInt16CheckedInstruction, new HandlerDelegate(ConvertToUInt16Checked)) },
      { context2.ConvertStaticTypeInstruction.GetId(), new CallSiteInfo(context2.ConvertStaticTypeInstruction, new HandlerDelegate(ConvertStaticType)) },
      { context2.PushNullInstruction.GetId(), new CallSiteInfo(context2.PushNullInstruction, new HandlerDelegate(PushNull)) },
      { context2.ExecuteLoadTrueInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadTrueInstruction, new HandlerDelegate(ExecuteLoadTrue)) },
      { context2.ThrowNotSupportedOperationInstruction.GetId(), new CallSiteInfo(context2.ThrowNotSupportedOperationInstruction, new HandlerDelegate(ThrowNotSupportedOperation)) },
      { context2.ExecutePushArgumentTwoInstruction.GetId(), new CallSiteInfo(context2.ExecutePushArgumentTwoInstruction, new HandlerDelegate(ExecutePushArgumentTwo)) },
      { context2.ExecuteLoadFieldInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadFieldInstruction, new HandlerDelegate(ExecuteLoadField)) },
      { context2.ExecuteFieldOperationInstruction.GetId(), new CallSiteInfo(context2.ExecuteFieldOperationInstruction, new HandlerDelegate(ExecuteFieldOperation)) },
      { context2.CreateArrayFromLengthInstruction.GetId(), new CallSiteInfo(context2.CreateArrayFromLengthInstruction, new HandlerDelegate(CreateArrayFromLength)) },
      { context2.PushComparisonResultInstruction.GetId(), new CallSiteInfo(context2.PushComparisonResultInstruction, new HandlerDelegate(PushComparisonResult)) },
      { context2.PushInt3Instruction.GetId(), new CallSiteInfo(context2.PushInt3Instruction, new HandlerDelegate(PushInt3)) },
      { context2.ExecuteStoreElementInstruction.GetId(), new CallSiteInfo(context2.ExecuteStoreElementInstruction, new HandlerDelegate(ExecuteStoreElement)) },
      { context2.PushIndexConstantInstruction.GetId(), new CallSiteInfo(context2.PushIndexConstantInstruction, new HandlerDelegate(PushIndexConstant)) },
      { context2.ExecuteInvokeFalseInstruction.GetId(), new CallSiteInfo(context2.ExecuteInvokeFalseInstruction, new HandlerDelegate(ExecuteInvokeFalse)) },
      { context2.ShiftLeftOpInstruction.GetId(), new CallSiteInfo(context2.ShiftLeftOpInstruction, new HandlerDelegate(ShiftLeftOp)) },
      { context2.PushUnsignedInstruction.GetId(), new CallSiteInfo(context2.PushUnsignedInstruction, new HandlerDelegate(PushUnsigned)) },
      { context2.PushObjectTypeInstruction.GetId(), new CallSiteInfo(context2.PushObjectTypeInstruction, new HandlerDelegate(PushObjectType)) },
      { context2.ExecuteLoadMethodValueInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadMethodValueInstruction, new HandlerDelegate(ExecuteLoadMethodValue)) },
      { context2.ExecuteMultiplyUncheckedInstruction.GetId(), new CallSiteInfo(context2.ExecuteMultiplyUncheckedInstruction, new HandlerDelegate(ExecuteMultiplyUnchecked)) },
      { context2.ReturnVoidInstruction.GetId(), new CallSiteInfo(context2.ReturnVoidInstruction, new HandlerDelegate(ReturnVoid)) },
      { context2.ExecuteConvertToUnsignedDoubleInstruction.GetId(), new CallSiteInfo(context2.ExecuteConvertToUnsignedDoubleInstruction, new HandlerDelegate(ExecuteConvertToUnsignedDouble)) },
      { context2.PushBoolTypeInstruction.GetId(), new CallSiteInfo(context2.PushBoolTypeInstruction, new HandlerDelegate(PushBoolType)) },
      { context2.ExecuteLoadFloatTypeInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadFloatTypeInstruction, new HandlerDelegate(this.ExecuteLoadFloatType)) },
      { context2.ApplyBinaryOperationInstruction.GetId(), new CallSiteInfo(context2.ApplyBinaryOperationInstruction, new HandlerDelegate(ApplyBinaryOperation)) },
      { context2.ArithmeticOpInstruction.GetId(), new CallSiteInfo(context2.ArithmeticOpInstruction, new HandlerDelegate(ArithmeticOp)) },
      { context2.LoadLocal2Instruction.GetId(), new CallSiteInfo(context2.LoadLocal2Instruction, new HandlerDelegate(LoadLocal2)) },
      { context2.PushByteTypeInstruction.GetId(), new CallSiteInfo(context2.PushByteTypeInstruction, new HandlerDelegate(PushByteType)) },
      { context2.PushSixInstruction.GetId(), new CallSiteInfo(context2.PushSixInstruction, new HandlerDelegate(PushSix)) },
      { context2.ConvertToByteCheckedInstruction.GetId(), new CallSiteInfo(context2.ConvertToByteCheckedInstruction, new HandlerDelegate(ConvertToByteChecked)) },
      { context2.ExecutePushMinusOneInstruction.GetId(), new CallSiteInfo(context2.ExecutePushMinusOneInstruction, new HandlerDelegate(ExecutePushMinusOne)) },
      { context2.ExecuteSByteTypeInstruction.GetId(), new CallSiteInfo(context2.ExecuteSByteTypeInstruction, new HandlerDelegate(ExecuteSByteType)) },
      { context2.PushStaticTypeInstruction.GetId(), new CallSiteInfo(context2.PushStaticTypeInstruction, new HandlerDelegate(PushStaticType)) },
      { context2.StoreFieldOperandInstruction.GetId(), new CallSiteInfo(context2.StoreFieldOperandInstruction, new HandlerDelegate(StoreFieldOperand)) },
      { context2.BranchIfNotEqualInstruction.GetId(), new CallSiteInfo(context2.BranchIfNotEqualInstruction, new HandlerDelegate(BranchIfNotEqual)) },
      { context2.ExecutePendingInstruction.GetId(), new CallSiteInfo(context2.ExecutePendingInstruction, new HandlerDelegate(ExecutePending)) },
      { context2.StoreArrayElementInstruction.GetId(), new CallSiteInfo(context2.StoreArrayElementInstruction, new HandlerDelegate(StoreArrayElement)) },
      { context2.CheckFiniteDoubleInstruction.GetId(), new CallSiteInfo(context2.CheckFiniteDoubleInstruction, new HandlerDelegate(CheckFiniteDouble)) },
      { context2.LoadElementAddressInstruction.GetId(), new CallSiteInfo(context2.LoadElementAddressInstruction, new HandlerDelegate(LoadElementAddress)) },
      { context2.ClearFlagInstruction.GetId(), new CallSiteInfo(context2.ClearFlagInstruction, new HandlerDelegate(ClearFlag)) },
      { context2.ExecuteLoadInt32TypeInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadInt32TypeInstruction, new HandlerDelegate(ExecuteLoadInt32Type)) },
      { context2.StoreFieldAliasInstruction.GetId(), new CallSiteInfo(context2.StoreFieldAliasInstruction, new HandlerDelegate(StoreFieldAlias)) },
      { context2.ExecuteLoadRawTypeInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadRawTypeInstruction, new HandlerDelegate(ExecuteLoadRawType)) },
      { context2.ConvertToInt64Instruction.GetId(), new CallSiteInfo(context2.ConvertToInt64Instruction, new HandlerDelegate(ConvertToInt64)) },
      { context2.CreateArrayInstruction.GetId(), new CallSiteInfo(context2.CreateArrayInstruction, new HandlerDelegate(CreateArray)) },
      { context2.PushIntOperandInstruction.GetId(), new CallSiteInfo(context2.PushIntOperandInstruction, new HandlerDelegate(PushIntOperand)) },
      { context2.ThrowNotSupportedInstruction.GetId(), new CallSiteInfo(context2.ThrowNotSupportedInstruction, new HandlerDelegate(this.ThrowNotSupported)) },
      { context2.ExecuteReturnTrueInstruction.GetId(), new CallSiteInfo(context2.ExecuteReturnTrueInstruction, new HandlerDelegate(ExecuteReturnTrue)) },
      { context2.ConvertToUIntPtrInstruction.GetId(), new CallSiteInfo(context2.ConvertToUIntPtrInstruction, new HandlerDelegate(ConvertToUIntPtr)) },
      { context2.LoadLocalInstruction.GetId(), new CallSiteInfo(context2.LoadLocalInstruction, new HandlerDelegate(LoadLocal)) },
      { context2.ExecutePushTwoInstruction.GetId(), new CallSiteInfo(context2.ExecutePushTwoInstruction, new HandlerDelegate(ExecutePushTwo)) },
      { context2.LoadLocalRefInstruction.GetId(), new CallSiteInfo(context2.LoadLocalRefInstruction, new HandlerDelegate(LoadLocalRef)) },
      { context2.PushFloatTypeInstruction.GetId(), new CallSiteInfo(context2.PushFloatTypeInstruction, new HandlerDelegate(PushFloatType)) },
      { context2.ExecuteReturnInstruction.GetId(), new CallSiteInfo(context2.ExecuteReturnInstruction, new HandlerDelegate(ExecuteReturn)) },
      { context2.ExecuteNop2Instruction.GetId(), new CallSiteInfo(context2.ExecuteNop2Instruction, new HandlerDelegate(ExecuteNop2)) },
      { context2.ExecuteBranchIfTrueInstruction.GetId(), new CallSiteInfo(context2.ExecuteBranchIfTrueInstruction, new HandlerDelegate(ExecuteBranchIfTrue)) },
      { context2.ExecutePushConstant8Instruction.GetId(), new CallSiteInfo(context2.ExecutePushConstant8Instruction, new HandlerDelegate(ExecutePushConstant8)) },
      { context2.CompareLessThanInstruction.GetId(), new CallSiteInfo(context2.CompareLessThanInstruction, new HandlerDelegate(CompareLessThan)) },
      { context2.SetConstrainedTypeInstruction.GetId(), new CallSiteInfo(context2.SetConstrainedTypeInstruction, new HandlerDelegate(SetConstrainedType)) },
      { context2.DispatchCallInstruction.GetId(), new CallSiteInfo(context2.DispatchCallInstruction, new HandlerDelegate(DispatchCall)) },
      { context2.ConvertToBoolInstruction.GetId(), new CallSiteInfo(context2.ConvertToBoolInstruction, new HandlerDelegate(ConvertToBool)) },
      { context2.ConvertToDouble2Instruction.GetId(), new CallSiteInfo(context2.ConvertToDouble2Instruction, new HandlerDelegate(ConvertToDouble2)) },
      { context2.CallMethodInstruction.GetId(), new CallSiteInfo(context2.CallMethodInstruction, new HandlerDelegate(CallMethod)) },
      { context2.ReturnInstruction.GetId(), new CallSiteInfo(context2.ReturnInstruction, new HandlerDelegate(Return)) },
      { context2.DuplicateTopInstruction.GetId(), new CallSiteInfo(context2.DuplicateTopInstruction, new HandlerDelegate(DuplicateTop)) },
      { context2.ExecuteLoadTypeFromTokenInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadTypeFromTokenInstruction, new HandlerDelegate(ExecuteLoadTypeFromToken)) },
      { context2.ExecuteLoadNullRefInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadNullRefInstruction, new HandlerDelegate(ExecuteLoadNullRef)) },
      { context2.InitializeTypeInstruction.GetId(), new CallSiteInfo(context2.InitializeTypeInstruction, new HandlerDelegate(InitializeType)) },
      { context2.PushShortZeroInstruction.GetId(), new CallSiteInfo(context2.PushShortZeroInstruction, new HandlerDelegate(PushShortZero)) },
      { context2.ExecuteNopInstruction.GetId(), new CallSiteInfo(context2.ExecuteNopInstruction, new HandlerDelegate(ExecuteNop)) },
      { context2.NewObjectValueInstruction.GetId(), new CallSiteInfo(context2.NewObjectValueInstruction, new HandlerDelegate(NewObjectValue)) },
      { context2.PushInt32TypeInstruction.GetId(), new CallSiteInfo(context2.PushInt32TypeInstruction, new HandlerDelegate(PushInt32Type)) },
      { context2.ExecuteLoadStringInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadStringInstruction, new HandlerDelegate(ExecuteLoadString)) },
      { context2.InvokeMethodTokenInstruction.GetId(), new CallSiteInfo(context2.InvokeMethodTokenInstruction, new HandlerDelegate(InvokeMethodToken)) },
      { context2.ConditionalJumpInstruction.GetId(), new CallSiteInfo(context2.ConditionalJumpInstruction, new HandlerDelegate(ConditionalJump)) },
      { context2.BranchIfNotEqualValuesInstruction.GetId(), new CallSiteInfo(context2.BranchIfNotEqualValuesInstruction, new HandlerDelegate(BranchIfNotEqualValues)) },
      { context2.BranchIfTrueInstruction.GetId(), new CallSiteInfo(context2.BranchIfTrueInstruction, new HandlerDelegate(BranchIfTrue)) },
      { context2.NoOpInstruction.GetId(), new CallSiteInfo(context2.ExecuteNop2Instruction, new HandlerDelegate(NoOp)) },
      { context2.EmitValueInstruction.GetId(), new CallSiteInfo(context2.EmitValueInstruction, new HandlerDelegate(EmitValue)) },
      { context2.ExecuteConvertDoubleInstruction.GetId(), new CallSiteInfo(context2.ExecuteConvertDoubleInstruction, new HandlerDelegate(this.ExecuteConvertDouble)) },
      { context2.PushValueInstruction.GetId(), new CallSiteInfo(context2.PushValueInstruction, new HandlerDelegate(PushValue)) },
      { context2.DivideValuesInstruction.GetId(), new CallSiteInfo(context2.DivideValuesInstruction, new HandlerDelegate(DivideValues)) },
      { context2.StoreArrayElement3Instruction.GetId(), new CallSiteInfo(context2.StoreArrayElement3Instruction, new HandlerDelegate(StoreArrayElement3)) },
      { context2.ExecuteResultOperationInstruction.GetId(), new CallSiteInfo(context2.ExecuteResultOperationInstruction, new HandlerDelegate(ExecuteResultOperation)) },
      { context2.ThrowUnsupportedOpcodeInstruction.GetId(), new CallSiteInfo(context2.ThrowUnsupportedOpcodeInstruction, new HandlerDelegate(ThrowUnsupportedOpcode)) },
      { context2.ThrowNotSupported2Instruction.GetId(), new CallSiteInfo(context2.ThrowNotSupported2Instruction, new HandlerDelegate(ThrowNotSupported2)) },
      { context2.ExecuteCallVirtualInstruction.GetId(), new CallSiteInfo(context2.ExecuteCallVirtualInstruction, new HandlerDelegate(ExecuteCallVirtual)) },
      { context2.ExecuteCompareEqualsInstruction.GetId(), new CallSiteInfo(context2.ExecuteCompareEqualsInstruction, new HandlerDelegate(ExecuteCompareEquals)) },
      { context2.ExecuteLoadUShortTypeInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadUShortTypeInstruction, new HandlerDelegate(ExecuteLoadUShortType)) },
      { context2.ExecuteBranchIfLessInstruction.GetId(), new CallSiteInfo(context2.ExecuteBranchIfLessInstruction, new HandlerDelegate(ExecuteBranchIfLess)) },
      { context2.ExecuteBranchFalseInstruction.GetId(), new CallSiteInfo(context2.ExecuteBranchFalseInstruction, new HandlerDelegate(ExecuteBranchFalse)) },
      { context2.LoadFieldValue2Instruction.GetId(), new CallSiteInfo(context2.LoadFieldValue2Instruction, new HandlerDelegate(LoadFieldValue2)) },
      { context2.RethrowPendingInstruction.GetId(), new CallSiteInfo(context2.RethrowPendingInstruction, new HandlerDelegate(RethrowPending)) },
      { context2.PushBitwiseOpInstruction.GetId(), new CallSiteInfo(context2.PushBitwiseOpInstruction, new HandlerDelegate(PushBitwiseOp)) },
      { context2.ExecuteLoadValueInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadValueInstruction, new HandlerDelegate(ExecuteLoadValue)) },
      { context2.ConvertToDoubleInstruction.GetId(), new CallSiteInfo(context2.ConvertToDoubleInstruction, new HandlerDelegate(ConvertToDouble)) },
      { context2.PushConstantFiveInstruction.GetId(), new CallSiteInfo(context2.PushConstantFiveInstruction, new HandlerDelegate(PushConstantFive)) },
      { context2.ShiftRightOrderedInstruction.GetId(), new CallSiteInfo(context2.ShiftRightOrderedInstruction, new HandlerDelegate(ShiftRightOrdered)) },
      { context2.BranchIfGreaterThanInstruction.GetId(), new CallSiteInfo(context2.BranchIfGreaterThanInstruction, new HandlerDelegate(BranchIfGreaterThan)) },
      { context2.ExecuteResolveDefaultInstruction.GetId(), new CallSiteInfo(context2.ExecuteResolveDefaultInstruction, new HandlerDelegate(ExecuteResolveDefault)) },
      { context2.ResolveTypeOperandInstruction.GetId(), new CallSiteInfo(context2.ResolveTypeOperandInstruction, new HandlerDelegate(ResolveTypeOperand)) },
      { context2.ExecuteConvertInt16Instruction.GetId(), new CallSiteInfo(context2.ExecuteConvertInt16Instruction, new HandlerDelegate(ExecuteConvertInt16)) },
      { context2.ExecuteResolveFalseInstruction.GetId(), new CallSiteInfo(context2.ExecuteResolveFalseInstruction, new HandlerDelegate(ExecuteResolveFalse)) },
      { context2.ExecuteConvertToDoubleInstruction.GetId(), new CallSiteInfo(context2.ExecuteConvertToDoubleInstruction, new HandlerDelegate(ExecuteConvertToDouble)) },
      { context2.ApplyUnaryCheckInstruction.GetId(), new CallSiteInfo(context2.ApplyUnaryCheckInstruction, new HandlerDelegate(ApplyUnaryCheck)) },
      { context2.BinaryOperationInstruction.GetId(), new CallSiteInfo(context2.BinaryOperationInstruction, new HandlerDelegate(BinaryOperation)) },
      { context2.PushThirdConstantInstruction.GetId(), new CallSiteInfo(context2.PushThirdConstantInstruction, new HandlerDelegate(PushThirdConstant)) },
      { context2.PushFirstLocalInstruction.GetId(), new CallSiteInfo(context2.PushFirstLocalInstruction, new HandlerDelegate(PushFirstLocal)) },
      { context2.LoadFirstLocalInstruction.GetId(), new CallSiteInfo(context2.LoadFirstLocalInstruction, new HandlerDelegate(LoadFirstLocal)) },
      { context2.LoadFieldValueInstruction.GetId(), new CallSiteInfo(context2.LoadFieldValueInstruction, new HandlerDelegate(LoadFieldValue)) },
      { context2.PushBoxedInstruction.GetId(), new CallSiteInfo(context2.PushBoxedInstruction, new HandlerDelegate(PushBoxed)) },
      { context2.ConvertToUInt64Instruction.GetId(), new CallSiteInfo(context2.ConvertToUInt64Instruction, new HandlerDelegate(ConvertToUInt64)) },
      { context2.BranchIfZeroInstruction.GetId(), new CallSiteInfo(context2.BranchIfZeroInstruction, new HandlerDelegate(BranchIfZero)) },
      { context2.NopInstruction.GetId(), new CallSiteInfo(context2.NopInstruction, new HandlerDelegate(Nop)) },
      { context2.CallMethod2Instruction.GetId(), new CallSiteInfo(context2.CallMethod2Instruction, new HandlerDelegate(CallMethod2)) },
      { context2.ExecuteReturnTopInstruction.GetId(), new CallSiteInfo(context2.ExecuteReturnTopInstruction, new HandlerDelegate(this.ExecuteReturnTop)) },
      { context2.ExecuteConvertInt32Instruction.GetId(), new CallSiteInfo(context2.ExecuteConvertInt32Instruction, new HandlerDelegate(ExecuteConvertInt32)) },
      { context2.ExecuteCheckedCallInstruction.GetId(), new CallSiteInfo(context2.ExecuteCheckedCallInstruction, new HandlerDelegate(ExecuteCheckedCall)) },
      { context2.LoadTokenHandleInstruction.GetId(), new CallSiteInfo(context2.LoadTokenHandleInstruction, new HandlerDelegate(LoadTokenHandle)) },
      { context2.InitializeObjectInstruction.GetId(), new CallSiteInfo(context2.InitializeObjectInstruction, new HandlerDelegate(InitializeObject)) },
      { context2.ExecuteBranchIfEqualInstruction.GetId(), new CallSiteInfo(context2.ExecuteBranchIfEqualInstruction, new HandlerDelegate(ExecuteBranchIfEqual)) },
      { context2.ExecuteEnsureLoadedInstruction.GetId(), new CallSiteInfo(context2.ExecuteEnsureLoadedInstruction, new HandlerDelegate(ExecuteEnsureLoaded)) },
      { context2.ConvertToIntPtrInstruction.GetId(), new CallSiteInfo(context2.ConvertToIntPtrInstruction, new HandlerDelegate(ConvertToIntPtr)) },
      { context2.ExecutePushZeroInstruction.GetId(), new CallSiteInfo(context2.ExecutePushZeroInstruction, new HandlerDelegate(ExecutePushZero)) },
      { context2.ExecuteMultiplyCheckedInstruction.GetId(), new CallSiteInfo(context2.ExecuteMultiplyCheckedInstruction, new HandlerDelegate(ExecuteMultiplyChecked)) },
      { context2.ExecuteCompareInstruction.GetId(), new CallSiteInfo(context2.ExecuteCompareInstruction, new HandlerDelegate(ExecuteCompare)) },
      { context2.StoreLocalInstruction.GetId(), new CallSiteInfo(context2.StoreLocalInstruction, new HandlerDelegate(StoreLocal)) },
      { context2.PushInRangeInstruction.GetId(), new CallSiteInfo(context2.PushInRangeInstruction, new HandlerDelegate(PushInRange)) },
      { context2.SubtractInstruction.GetId(), new CallSiteInfo(context2.SubtractInstruction, new HandlerDelegate(Subtract)) },
      { context2.ExecuteAddFloatInstruction.GetId(), new CallSiteInfo(context2.ExecuteAddFloatInstruction, new HandlerDelegate(ExecuteAddFloat)) },
      { context2.ExecuteShiftInstruction.GetId(), new CallSiteInfo(context2.ExecuteShiftInstruction, new HandlerDelegate(ExecuteShift)) },
      { context2.PushUInt32TypeInstruction.GetId(), new CallSiteInfo(context2.PushUInt32TypeInstruction, new HandlerDelegate(PushUInt32Type)) },
      { context2.PushFloatInstruction.GetId(), new CallSiteInfo(context2.PushFloatInstruction, new HandlerDelegate(PushFloat)) },
      { context2.PushUIntTypeInstruction.GetId(), new CallSiteInfo(context2.PushUIntTypeInstruction, new HandlerDelegate(PushUIntType)) },
      { context2.ThrowNotSupported3Instruction.GetId(), new CallSiteInfo(context2.ThrowNotSupported3Instruction, new HandlerDelegate(ThrowNotSupported3)) },
      { context2.ExecuteUInt16TypeInstruction.GetId(), new CallSiteInfo(context2.ExecuteUInt16TypeInstruction, new HandlerDelegate(ExecuteUInt16Type)) },
      { context2.PushTwoInstruction.GetId(), new CallSiteInfo(context2.PushTwoInstruction, new HandlerDelegate(PushTwo)) },
      { context2.PushOperandInstruction.GetId(), new CallSiteInfo(context2.PushOperandInstruction, new HandlerDelegate(PushOperand)) },
      { context2.ExecuteCompareGreaterInstruction.GetId(), new CallSiteInfo(context2.ExecuteCompareGreaterInstruction, new HandlerDelegate(ExecuteCompareGreater)) },
      { context2.ExecuteLoadInt64Instruction.GetId(), new CallSiteInfo(context2.ExecuteLoadInt64Instruction, new HandlerDelegate(ExecuteLoadInt64)) },
      { context2.PushTrueInstruction.GetId(), new CallSiteInfo(context2.PushTrueInstruction, new HandlerDelegate(PushTrue)) },
      { context2.StoreArrayElement2Instruction.GetId(), new CallSiteInfo(context2.StoreArrayElement2Instruction, new HandlerDelegate(StoreArrayElement2)) },
      { context2.LoadGlobalValueInstruction.GetId(), new CallSiteInfo(context2.LoadGlobalValueInstruction, new HandlerDelegate(LoadGlobalValue)) },
      { context2.ReturnFromFrameInstruction.GetId(), new CallSiteInfo(context2.ReturnFromFrameInstruction, new HandlerDelegate(ReturnFromFrame)) },
      { context2.ExecuteConvertSByteInstruction.GetId(), new CallSiteInfo(context2.ExecuteConvertSByteInstruction, new HandlerDelegate(ExecuteConvertSByte)) },
      { context2.PushShortTypeInstruction.GetId(), new CallSiteInfo(context2.PushShortTypeInstruction, new HandlerDelegate(PushShortType)) },
      { context2.LoadThirdLocalInstruction.GetId(), new CallSiteInfo(context2.LoadThirdLocalInstruction, new HandlerDelegate(LoadThirdLocal)) },
      { context2.ExecuteArrayLengthInstruction.GetId(), new CallSiteInfo(context2.ExecuteArrayLengthInstruction, new HandlerDelegate(ExecuteArrayLength)) },
      { context2.ExecuteStoreStaticFieldInstruction.GetId(), new CallSiteInfo(context2.ExecuteStoreStaticFieldInstruction, new HandlerDelegate(ExecuteStoreStaticField)) },
      { context2.CompareEqualInstruction.GetId(), new CallSiteInfo(context2.CompareEqualInstruction, new HandlerDelegate(CompareEqual)) },
      { context2.CompareStackValuesInstruction.GetId(), new CallSiteInfo(context2.CompareStackValuesInstruction, new HandlerDelegate(CompareStackValues)) },
      { context2.ThrowUnsupportedInstruction.GetId(), new CallSiteInfo(context2.ThrowUnsupportedInstruction, new HandlerDelegate(ThrowUnsupported)) },
      { context2.LoadStaticFieldInstruction.GetId(), new CallSiteInfo(context2.LoadStaticFieldInstruction, new HandlerDelegate(LoadStaticField)) },
      { context2.PushIdentityInstruction.GetId(), new CallSiteInfo(context2.PushIdentityInstruction, new HandlerDelegate(PushIdentity)) },
      { context2.ExecuteFieldAccessInstruction.GetId(), new CallSiteInfo(context2.ExecuteFieldAccessInstruction, new HandlerDelegate(ExecuteFieldAccess)) },
      { context2.ExecuteLoadInt32ConstantInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadInt32ConstantInstruction, new HandlerDelegate(ExecuteLoadInt32Constant)) },
      { context2.ExecuteLoadTrue2Instruction.GetId(), new CallSiteInfo(context2.ExecuteLoadTrue2Instruction, new HandlerDelegate(ExecuteLoadTrue2)) },
      { context2.ExecuteConvertUInt16Instruction.GetId(), new CallSiteInfo(context2.ExecuteConvertUInt16Instruction, new HandlerDelegate(ExecuteConvertUInt16)) },
      { context2.BoxTypeTokenInstruction.GetId(), new CallSiteInfo(context2.BoxTypeTokenInstruction, new HandlerDelegate(BoxTypeToken)) },
      { context2.PushThreeConstantInstruction.GetId(), new CallSiteInfo(context2.PushThreeConstantInstruction, new HandlerDelegate(PushThreeConstant)) },
      { context2.ExecuteLoadMethodInstruction.GetId(), new CallSiteInfo(context2.ExecuteLoadMethodInstruction, new HandlerDelegate(ExecuteLoadMethod)) },
      { context2.StoreIndirectInstruction.GetId(), new CallSiteInfo(context2.StoreIndirectInstruction, new HandlerDelegate(StoreIndirect)) },
      { context2.PushIsInRangeInstruction.GetId(), new CallSiteInfo(context2.PushIsInRangeInstruction, new HandlerDelegate(PushIsInRange)) },
      { context2.BranchIfEqualInstruction.GetId(), new CallSiteInfo(context2.BranchIfEqualInstruction, new HandlerDelegate(BranchIfEqual)) },
      { context2.StoreFieldValueInstruction.GetId(), new CallSiteInfo(context2.StoreFieldValueInstruction, new HandlerDelegate(StoreFieldValue)) },
      { context2.BreakIntoDebuggerInstruction.GetId(), new CallSiteInfo(context2.BreakIntoDebuggerInstruction, new HandlerDelegate(BreakIntoDebugger)) },
      { context2.ExecuteCastClassInstruction.GetId(), new CallSiteInfo(context2.ExecuteCastClassInstruction, new HandlerDelegate(ExecuteCastClass)) },
      { context2.ReturnValueInstruction.GetId(), new CallSiteInfo(context2.ReturnValueInstruction, new HandlerDelegate(ReturnValue)) }
    };
  }
  /// <summary>
  /// Negates an int, long, double or enum value and returns a new value, leaving the input
  /// unchanged. Any other kind throws InvalidOperationException.
  /// </summary>
  private ValueBase NegateValue(ValueBase value) {
    if (value.GetKind()==17) {
      int number=((ShortValue)value).GetValue();
      ShortValue negatedInt=new ShortValue();
      // In an unchecked context, negating int.MinValue gives int.MinValue again. The same holds
      // for long.MinValue below.
      negatedInt.SetValue(-number);
      return negatedInt;
    }
    if (value.GetKind()==23) {
      long longNumber=((Int64Variant)value).Value();
      Int64Variant negatedLong=new Int64Variant();
      negatedLong.Value(-longNumber);
      return negatedLong;
    }
    if (value.GetKind()==1) {
      NumericValue negatedDouble=new NumericValue();
      negatedDouble.SetValue(-((NumericValue)value).GetValue());
      return negatedDouble;
    }
    // Enums are negated as their underlying integer. Long and ulong enums go through Int64 and all
    // others through Int32. The result is a plain number, not an enum.
    if (value.GetKind()==16) {
      Type underlyingType=Enum.GetUnderlyingType(value.GetObject().GetType());
      if (object.ReferenceEquals(underlyingType,typeof(long)) || object.ReferenceEquals(underlyingType,typeof(ulong))) {
        Int64Variant longValue=new Int64Variant();
        // Convert.ToInt64 throws OverflowException for a ulong enum value above long.MaxValue.
        longValue.Value(Convert.ToInt64(value.GetObject()));
        return NegateValue(longValue);
      }
      ShortValue intValue=new ShortValue();
      // Convert.ToInt32 throws OverflowException for a uint enum value above int.MaxValue.
      intValue.SetValue(Convert.ToInt32(value.GetObject()));
      return NegateValue(intValue);
    }
    throw new InvalidOperationException();
  }
  /// <summary>
  /// Conditional("DEBUG") removes every call to this method, including evaluation of its argument,
  /// from builds without DEBUG defined.
  /// </summary>
  [Conditional("DEBUG")]
  public static void WriteDebugLine(string message) {
  }
  /// <summary>
  /// Pushes a clone of the slot, not the slot object itself.
  /// </summary>
  private void LoadLocal2(ValueBase operand) {
    UShortVariant index=(UShortVariant)operand;
    PushResult(Slots[index.GetUShortValue()].Clone());
  }
  /// <summary>
  /// Pops one value and branches when it is zero, null or false. The branch only records a pending
  /// target; it does not jump immediately.
  /// </summary>
  private void BranchIfZero(ValueBase operand) {
    ValueBase value=PopStack();
    bool isZero=false;
    switch(value.GetKind()) {
      case 17:
        isZero=((ShortValue)value).GetValue()==0;
        break;
      case 23:
        isZero=((Int64Variant)value).Value()==0L;
        break;
      case 21:
        isZero=((IntPtrVariant)value).Pointer()==IntPtr.Zero;
        break;
      case 9:
        isZero=((UIntPtrValue)value).Value()==UIntPtr.Zero;
        break;
      case 14:
        isZero=((ObjectValue)value).Content()==null;
        break;
      case 16:
        // An enum counts as zero when its numeric value is 0, because Convert.ToBoolean is true
        // for any nonzero value.
        isZero=!Convert.ToBoolean(((EnumValue)value).GetEnum());
        break;
      // Other kinds count as zero only when their object is null.
      default:
        isZero=value.GetObject()==null;
        break;
    }
    if (isZero) {
      // The branch target is an offset carried by the ByteValue operand.
      uint target=((ByteValue)operand).GetOffset();
      this.SetPendingCode(target);
    }
  }
  private void Nop(ValueBase operand) {
  }
  /// <summary>
  /// This handler always throws NotSupportedException.
  /// </summary>
  private void ThrowUnsupported(ValueBase operand) {
    throw new NotSupportedException(ResourceStrings.Get(-1934658149));
  }
  /// <summary>
  /// The 16-bit operand widens to int without sign extension, so the value is always in the range 0
  /// to 65535.
  /// </summary>
  private void PushIntOperand(ValueBase operand) {
    UShortVariant source=(UShortVariant)operand;
    IntOperand result=new IntOperand();
    result.SetValue((int)source.GetUShortValue());
    PushResult(result);
  }
  private void PushByteType(ValueBase operand) {
    this.PushArrayElementOfType(typeof(byte));
  }
  /// <summary>
  /// Pushes the popped value back, then pushes its clone on top, leaving two stack entries where
  /// there was one.
  /// </summary>
  private void DuplicateTop(ValueBase operand) {
    ValueBase top=PopStack();
    ValueBase copy=top.Clone();
    PushResult(top);
    PushResult(copy);
  }
  private void PushInt3(ValueBase operand) {
    this.SetLocal(3);
  }
  private void PushUIntType(ValueBase operand) {
    this.PushArrayElementOfType(typeof(uint));
  }
  /// <summary>
  /// Stops the run; it does not touch the stack, so any return value is left there for Invoke to
  /// read.
  /// </summary>
  private void ReturnValue(ValueBase operand) {
    Halt();
  }
  private void PushLongType2(ValueBase operand) {
    this.PushArrayElementOfType(typeof(long));
  }
  /// <summary>
  /// Every handler reads operands through this single pop.
  /// </summary>
  private ValueBase PopStack() {
    return evalStack.Pop();
  }
  /// <summary>
  /// Despite its name, this pushes a reference to one array element rather than a new array. The
  /// element type comes from the operand token, and later instructions read or write through the
  /// ArrayElementRef.
  /// </summary>
  private void CreateArray(ValueBase operand) {
    int token=((ShortValue)operand).GetValue();
    Type elementType=this.ResolveTypeToken(token,true);
    // The index is read before the array is popped, the same order as StoreArrayElement3.
    long index=ReadNativeOffset();
    Array array=(Array)PopStack().GetObject();
    ArrayElementRef element=new ArrayElementRef();
    element.SetArray(array);
    element.SetElementType(elementType);
    element.SetIndex(index);
    PushResult(element);
  }
  /// <summary>
  /// Binary handlers pop right before left so the helper sees operands in push order. Swapping the
  /// pops would reverse non-commutative operations such as remainder and subtract.
  /// </summary>
  private void CompareStackValues(ValueBase operand) {
    ValueBase right=PopStack();
    ValueBase left=PopStack();
    PushResult(RemainderValues(left,right,true));
  }
  /// <summary>
  /// Reads one record whose first byte selects its layout. Each field must be read in exactly the
  /// order written, or every later field is misread. An unknown tag throws
  /// ArgumentOutOfRangeException.
  /// </summary>
  private EntryBase DeserializeNode(BinaryDataReader reader) {
    switch(reader.ReadByte()) {
      case 1:{
        ClauseFilter filter=new ClauseFilter();
        filter.SetName(reader.ReadString());
        filter.SetFirstFlag(reader.ReadBoolean());
        filter.SetSecondFlag(reader.ReadBoolean());
        filter.SetStart(reader.ReadInt32());
        filter.SetEnd(reader.ReadInt32());
        // Counts use the 7-bit variable-length encoding. For example, 300 is stored as the two
        // bytes 0xAC 0x02.
        int count=reader.Read7BitEncodedInt();
        ByteBuffer2[] entries=new ByteBuffer2[count];
        for (int i=0; i < count; i++) {
          ByteBuffer2 entry=new ByteBuffer2();
          // Every token entry read here is given kind 1 before its token is set.
          entry.SetKind((byte)1);
          entry.SetToken(reader.ReadInt32());
          entries[i]=entry;
        }
        filter.SetEntries(entries);
        return filter;
      }
      case 4:{
        ExportSettings settings=new ExportSettings();
        ByteBuffer2 options=new ByteBuffer2();
        options.SetKind((byte)1);
        options.SetToken(reader.ReadInt32());
        settings.SetOptions(options);
        settings.SetFileName(reader.ReadString());
        settings.SetEnabled(reader.ReadBoolean());
        return settings;
      }
      case 0:{
        CallInstruction call=new CallInstruction();
        call.SetMethodToken(reader.ReadInt32());
        call.SetCallFlags(reader.ReadInt32());
        return call;
      }
      case 3:{
        EntryRecord record=new EntryRecord();
        ByteBuffer2 primary=new ByteBuffer2();
        primary.SetKind((byte)1);
        primary.SetToken(reader.ReadInt32());
        record.SetPrimaryEntry(primary);
        record.SetFlags(reader.ReadByte());
        record.SetName(reader.ReadString());
        ByteBuffer2 last=new ByteBuffer2();
        last.SetKind((byte)1);
        last.SetToken(reader.ReadInt32());
        record.SetLastEntry(last);
        // This record has two token lists, each preceded by its own count, and they are read back
        // to back.
        int childCount=reader.Read7BitEncodedInt();
        ByteBuffer2[] children=new ByteBuffer2[childCount];
        for (int i=0; i < childCount; i++) {
          ByteBuffer2 child=new ByteBuffer2();
          child.SetKind((byte)1);
          child.SetToken(reader.ReadInt32());
          children[i]=child;
        }
        record.SetChildEntries(children);
        int secondaryCount=reader.Read7BitEncodedInt();
        ByteBuffer2[] secondary=new ByteBuffer2[secondaryCount];
        for (int i=0; i < secondaryCount; i++) {
          ByteBuffer2 item=new ByteBuffer2();
          item.SetKind((byte)1);
          item.SetToken(reader.ReadInt32());
          secondary[i]=item;
        }
        record.SetSecondaryEntries(secondary);
        return record;
      }
      case 2:{
        OutputNameOptions output=new OutputNameOptions();
        output.OutputName(reader.ReadString());
        return output;
      }
      default:
        throw new ArgumentOutOfRangeException();
    }
  }
  private int GetConstantId() {
    return -676222740;
  }
  /// <summary>
  /// Right is popped first, so the result is left minus right.
  /// </summary>
  private void BinaryOperation(ValueBase operand) {
    ValueBase right=PopStack();
    ValueBase left=PopStack();
    PushResult(this.SubtractValues(left,right,false,false));
  }
  /// <summary>
  /// The operand packs two flags above a 30-bit token. Bit 31 selects a direct call and bit 30 a
  /// virtual one. For example, 0xC0000005 gives isDirect=true, isVirtual=true and token 5.
  /// </summary>
  private void DispatchCall(ValueBase operand) {
    int token=((ShortValue)operand).GetValue();
    bool isDirect=(token & int.MinValue) != 0;
    bool isVirtual=(token & 1073741824) != 0;
    // The mask 0x3FFFFFFF clears both flag bits, so only the token reaches InvokeCall or
    // GetExceptionClause.
    token&=1073741823;
    if (isDirect) {
      this.InvokeCall(token,null,null,isVirtual);
      return;
    }
    // For a non-direct call the token indexes a clause whose entry must be a CallInstruction. Any
    // other entry type throws InvalidCastException.
    CallInstruction call=(CallInstruction)GetExceptionClause(token).GetEntry();
    this.InvokeMethodEntry(call);
  }
  /// <summary>
  /// Wraps the slot object itself rather than a clone, so a write made through the holder changes
  /// that slot. Invoke relies on this when it reads by-reference results back.
  /// </summary>
  private void LoadLocalRef(ValueBase operand) {
    UShortVariant index=(UShortVariant)operand;
    OptionsHolder holder=new OptionsHolder();
    holder.Options(Slots[index.GetUShortValue()]);
    PushResult(holder);
  }
  /// <summary>
  /// The count is a 16-bit signed value, so at most 32767 entries. A negative count makes the array
  /// allocation throw OverflowException.
  /// </summary>
  private static ExceptionHandler[] ReadParameters(BinaryDataReader reader) {
    int count=reader.ReadInt16();
    ExceptionHandler[] handlers=new ExceptionHandler[count];
    for (int i=0; i < count; i++) {
      handlers[i]=ReadMethodHeader(reader);
    }
    return handlers;
  }
  /// <summary>
  /// Pops right before left, so LessThan sees the operands in push order. It branches when
  /// LessThan(left, right) is true.
  /// </summary>
  private void BranchIfEqual(ValueBase operand) {
    ValueBase right=PopStack();
    if (LessThan(PopStack(),right)) {
      uint target=((ByteValue)operand).GetOffset();
      this.SetPendingCode(target);
    }
  }
  /// <summary>
  /// Branches when left is not greater than right. Double values (kind 1) use IsGreaterThan and all
  /// other kinds use IsGreaterThan2.
  /// </summary>
  private void ApplyUnaryCheck(ValueBase operand) {
    ValueBase right=PopStack();
    ValueBase left=PopStack();
    bool shouldBranch;
    if (left.GetKind()==1) {
      shouldBranch=!IsGreaterThan(left,right);
    } else {
      shouldBranch=!IsGreaterThan2(left,right);
    }
    if (shouldBranch) {
      uint target=((ByteValue)operand).GetOffset();
      this.SetPendingCode(target);
    }
  }
  /// <summary>
  /// Runs a body stored in the given stream at the given offset. The stream is kept in
  /// assemblyStream before the body is loaded, so anything that later reads from it during the run
  /// sees the same source.
  /// </summary>
  private object ExecuteFromStream(Stream stream,int offset,object[] arguments,Type[] typeArguments,Type[] methodTypeArguments,object[] extraValues) {
    assemblyStream=stream;
    this.LoadAssemblyBody(stream,offset,null);
    return this.Invoke(arguments,typeArguments,methodTypeArguments,extraValues);
  }
  private void PushTwo(ValueBase operand) {
    ShortValue value=new ShortValue();
    value.SetValue(2);
    PushResult(value);
  }
  /// <summary>
  /// Converts the popped value to a native unsigned pointer. Kinds other than int, long, enum or
  /// double throw InvalidOperationException.
  /// </summary>
  private void ConvertToUIntPtr(ValueBase operand) {
    ValueBase value=PopStack();
    int kind=value.GetKind();
    UIntPtr pointer;
    switch(kind) {
      case 17:
        // A negative int wraps through the uint cast. For example, -1 becomes 0xFFFFFFFF.
        pointer=new UIntPtr((uint)((ShortValue)value).GetValue());
        break;
      case 23:
        // On a 32-bit process the UIntPtr constructor throws OverflowException for values above
        // uint.MaxValue.
        pointer=new UIntPtr((ulong)((Int64Variant)value).Value());
        break;
      case 16:
        pointer=new UIntPtr(Convert.ToUInt64(((EnumValue)value).GetEnum()));
        break;
      case 1:
        // Casting a double that is negative, NaN or out of range to ulong gives an unspecified
        // result.
        pointer=new UIntPtr((ulong)((NumericValue)value).GetValue());
        break;
      default:
        throw new InvalidOperationException();
    }
    UIntPtrValue result=new UIntPtrValue();
    result.Value(pointer);
    PushResult(result);
  }
  private void PushSix(ValueBase operand) {
    ShortValue value=new ShortValue();
    value.SetValue(6);
    PushResult(value);
  }
  /// <summary>
  /// Pops right then left before combining them with AddValues.
  /// </summary>
  private void BinaryCompareOperation(ValueBase operand) {
    ValueBase right=PopStack();
    ValueBase left=PopStack();
    PushResult(this.AddValues(left,right,true,true));
  }
  /// <summary>
  /// Runs the loaded body once with the given arguments. By-reference arguments are written back
  /// into the caller's array even when the body throws, because the copy-back sits in the finally
  /// block.
  /// </summary>
  private object Invoke(object[] arguments,Type[] typeArguments,Type[] methodTypeArguments,object[] extraValues) {
    RunStaticInitializer();
    // A null argument array becomes an empty one, so BuildCallArguments and the copy-back loop
    // always have an array to work with.
    if (arguments == null) {
      arguments=EmptyArrays<object>.Empty;
    }
    argumentValues=extraValues;
    MethodTypeArguments=typeArguments;
    TypeArguments=methodTypeArguments;
    // Slots is built from the caller's arguments. Entries for by-reference parameters are read
    // back later as OptionsHolder, so BuildCallArguments has to keep that shape for them.
    Slots=this.BuildCallArguments(arguments);
    localValues=PopCallArguments();
    try {
      using (ByteBufferStream stream=new ByteBufferStream(bodyBytes)) {
        using (BinaryDataReader reader=context=new BinaryDataReader(stream)) {
          // Per-run state is reset before running. A halt flag, pending branch or stack values
          // left over from an earlier run on this instance would otherwise change the first steps
          // of this one.
          halted=false;
          pendingOffset=null;
          evalStack.Clear();
          RunWithErrorRecovery();
        }
      }
      // The return type comes from a token stored in the method header. A value is returned only
      // when that type is not void and the body left something on the stack. An empty stack gives
      // null, even for a non-void method.
      Type returnType=this.ResolveTypeToken(methodHeader.GetLength(),false);
      if (!object.ReferenceEquals(returnType,voidType) && evalStack.Count > 0) {
        // The popped stack value is assigned into a fresh value of the declared return type, so
        // the caller gets an object of that type rather than the interpreter's internal form.
        return ValueConverter.Create(null,returnType).Assign(PopStack()).GetObject();
      }
      return null;
    } finally {
      // Each enabled section marks a by-reference parameter at the same index. Its slot must hold
      // an OptionsHolder, or the cast throws here inside the finally block.
      for (int i=0; i < methodHeader.GetSections().Length; i++) {
        ValueState section=methodHeader.GetSections()[i];
        if (section.IsEnabled()) {
          OptionsHolder holder=(OptionsHolder)Slots[i];
          Type byRefType=this.ResolveTypeToken(section.GetCount(),false);
          // The section's type token names the by-reference type. GetElementType gives the
          // referenced type, which the holder's current value is converted to before it is written
          // to arguments[i].
          arguments[i]=ValueConverter.Create(null,byRefType.GetElementType()).Assign(holder.Options()).GetObject();
        }
      }
      // These fields are cleared only after the copy-back, which still reads Slots. Moving the
      // clearing above the loop would break every by-reference result.
      argumentValues=null;
      Slots=null;
      localValues=null;
    }
  }
  /// <summary>
  /// Pops right then left before combining them with Multiply.
  /// </summary>
  private void ComparePairs(ValueBase operand) {
    ValueBase right=PopStack();
    ValueBase left=PopStack();
    PushResult(Multiply(left,right,true,false));
  }
}
