/*
 * Receives code-generation steps one call at a time: plain and prefix instructions, labels,
 * constants, values, fields, methods, events, branches, calls and invocations with argument lists,
 * arrays, named values, try and catch blocks, throws, locals, stores, returns and no-ops. The two
 * EmitStore overloads write to a local slot or to a variable with a value.
 */
using System;

interface IInstructionSink : IParameterReader
{

    void Emit(Instruction instruction);

    void EmitPrefix(Instruction instruction);

    void EmitLabel(CodeLabel label);

    void EmitConstant(ConstantValue constant);

    void EmitValue(object value);

    void EmitField(FieldRef field);

    void EmitCall(object target);

    void EmitInvoke(object target, TypedList<object> arguments);

    void EmitCall(TypedList<object> arguments);

    void EmitMethod(MethodRef method);

    void EmitItem(DocumentItem item);

    void EmitEvent(EventRef eventRef);

    void EmitBranch(BranchTarget target);

    void EmitLoad(VariableRef variable, object value, Boolean byReference);

    void EmitReturn();

    void EmitArray(TypedList<object> items);

    void EmitNamed(String name, object value);

    void EmitTry(ExceptionBlock block);

    void EmitCatch(ExceptionBlock block);

    void EmitThrow(ThrowInfo info);

    void EmitLocal(LocalSlot slot);

    void EmitStore(LocalSlot slot);

    void EmitStore(VariableRef variable, object value);

    void EmitNop();
}
