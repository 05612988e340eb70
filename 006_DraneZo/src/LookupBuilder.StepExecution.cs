internal sealed partial class LookupBuilder {
    private StackValue currentFrame;
    private static System.Type voidType;
    private System.IO.Stream codeStream;
    private static System.Collections.Generic.Dictionary<
        int, LookupBuilder.OpcodeHandler> handlersByOpcode;
    private byte[] ilBytes;
    private static System.Type assemblyType;
    private object[] localValues;
    private uint programCounter;
    private bool isDone;
    private System.Type declaringType;
    private readonly FieldSet methodContext;
    private System.Nullable<uint> pendingTarget;
    private static System.Type methodBaseType;
    private static System.Type interpreterType;
    private long tempLong;
    private StackValue savedValue;
    private EvaluationContext evalContext;
    private uint stackDepth;
    private System.Type[] typeArguments;
    private static object syncLock;
    private static System.Type objectArrayType;
    private static readonly System.Collections.Generic.Dictionary<
        System.Reflection.MethodBase, int> methodIds;
    private static readonly System.Collections.Generic.Dictionary<
        LookupBuilder.SignatureKey,
        LookupBuilder.SignatureEntry> signatureTable;
    private System.Type[] parameterTypes;
    private static readonly System.Collections.Generic.Dictionary<int, object> constantValues;
    private static System.Type runtimeHelpersType;
    private EvaluationContext activeContext;
    private uint localCount;
    private ExceptionClauseTable exceptionClauses;
    private static readonly System.Collections.Generic.Dictionary<
        System.Reflection.MethodBase, object> methodResults;
    private System.Collections.Generic.Stack<
        LookupBuilder.ExceptionFrame> frameStack;
    private bool hasException;
    private object returnValue;
    private ResolvedToken[] resolvedTokens;
    private StackValue[] evaluationSlots;
    private static System.Type intPtrType;
    private readonly System.Reflection.Module executingModule;

    private StackValue[] pendingArguments;
    private readonly System.Collections.Generic.Stack<
        LookupBuilder.BlockFrame> blockStack = new System.Collections.Generic.Stack<
        LookupBuilder.BlockFrame>();
    private readonly System.Collections.Generic.Stack<StackValue> valueStack = new System.Collections.Generic.Stack<StackValue>(16);

    public LookupBuilder(FieldSet fieldSet, System.Reflection.Module module) {
        this.methodContext = fieldSet;
        this.executingModule = module;
        // Initialize runs after both readonly fields are assigned, so it can rely on the field set
        // and module.
        this.Initialize();
    }

    /// <summary>
    /// Shared tables and cached Type objects are built once per process and are reused by every
    /// interpreter instance.
    /// </summary>
    static LookupBuilder() {
        syncLock = new object();
        signatureTable = new System.Collections.Generic.Dictionary<
            LookupBuilder.SignatureKey,
            LookupBuilder.SignatureEntry>(256);
        methodIds = new System.Collections.Generic.Dictionary<System.Reflection.MethodBase, int>(256);
        methodResults = new System.Collections.Generic.Dictionary<System.Reflection.MethodBase, object>();
        constantValues = new System.Collections.Generic.Dictionary<int, object>();
        interpreterType = typeof(InterpreterHost);
        voidType = typeof(void);
        objectArrayType = typeof(object[]);
        intPtrType = typeof(System.IntPtr);
        assemblyType = typeof(System.Reflection.Assembly);
        methodBaseType = typeof(System.Reflection.MethodBase);
        runtimeHelpersType = typeof(System.Runtime.CompilerServices.RuntimeHelpers);
    }

    /// <summary>
    /// Continues execution with the flag set to false.
    /// </summary>
    private void Resume() {
        Execute(false);
    }

    /// <summary>
    /// Pops one integer value, widens it to double and pushes the result as a ValueBox; the operand
    /// is not used.
    /// </summary>
    private static void PushNumericValue(LookupBuilder interpreter, StackValue operand) {
        var value = interpreter.PopValue();
        double number;
        // Only kinds 1, 13 and 19 are accepted; any other kind on the stack throws
        // InvalidOperationException after the value has already been popped.
        switch (value.GetKind()) {
            case 1: {
                number = ((UnsignedIntValue)value).GetValue();
                break;
            }

            case 13: {
                number = ((UnsignedLongValue)value).GetValue();
                break;
            }

            case 19: {
                // Signed integers are converted to unsigned first, so a negative value throws
                // OverflowException from Convert.ToUInt64 instead of producing a negative double.
                number = System.Convert.ToUInt64(((IntegerValue)value).GetValue());
                break;
            }

            default: {
                throw new System.InvalidOperationException();
            }
        }

        var target = interpreter;
        var box = new ValueBox();
        box.SetDouble(number);
        target.PushValue(box);
    }

    /// <summary>
    /// Handler entry for clearing interpreter state; the operand is ignored.
    /// </summary>
    private static void ResetState(LookupBuilder interpreter, StackValue operand) {
        var target = interpreter;
        target.Reset(false);
    }

    private static void JumpIfFalse(LookupBuilder interpreter, StackValue operand) {
        // The right operand sits on top of the stack, so it must be popped before the left one or
        // the comparison runs reversed.
        StackValue right = interpreter.PopValue(), left = interpreter.PopValue();
        // Kind 8 values use the object comparison, every other kind the numeric one; the branch is
        // taken only when the check returns false, otherwise execution falls through.
        if (!(left.GetKind() == 8 ? CheckObjectCondition(left, right) : CheckNumericCondition(left, right))) {
            uint target = ((BranchTarget)operand).GetTarget();
            interpreter.JumpTo(target);
        }
    }

    /// <summary>
    /// Pops two values and pushes the single result of CompareValues, so the stack shrinks by one;
    /// the two flags pass straight through and select the comparison variant.
    /// </summary>
    private void CompareAndPush(bool first, bool second) {
        StackValue right = this.PopValue();
        StackValue left = this.PopValue();
        this.PushValue(this.CompareValues(left, right, first, second));
    }

    /// <summary>
    /// Handler entry that finishes the current call; the operand is ignored.
    /// </summary>
    private static void CompleteCall(LookupBuilder interpreter, StackValue operand) {
        var target = interpreter;
        target.FinishCall();
    }
}
