using System;

internal sealed partial class DelegateCache {
	private readonly System.Reflection.Module Module;
	private readonly System.Collections.Generic.Stack<ValueBase> evalStack;
	private static System.Type VoidType;
	private ValueBase[] localValues;
	private ValueBase[] argumentValues;
	private StreamBinaryReader bodyReader;
	private static readonly System.Collections.Generic.Dictionary<CallSiteKey, CallSiteTarget> DelegateCache2;
	private static readonly System.Collections.Generic.Dictionary<System.Reflection.MethodBase, int> methodIdCache;
	private System.Type declaringType;
	private uint codeLength;
	private static object syncLock;
	private static System.Type ContextType;
	private uint instructionOffset;
	private static readonly System.Collections.Generic.Dictionary<int, object> constantCache;
	private System.Collections.Generic.Stack<ExecutionState> handlerStack;
	private readonly ValueTable execContext;
	private static System.Type DefaultType;
	private ValueBase pendingValue;
	private System.Nullable<uint> nullableOffset;
	private object currentException;
	private static System.Type MethodBaseType;
	private StreamBinaryReader bodyReaderInstance;
	private static System.Type ObjectType;
	private System.IO.Stream bodyStream;
	private byte[] bodyBytes;
	private readonly System.Collections.Generic.Stack<SavedState> tryFrames;
	private static System.Type runtimeHelpersType;
	private static System.Type AssemblyType;
	private object[] callerArgs;
	private uint exceptionOffset;
	private bool finished;
	private System.Type[] methodTypeArgs;
	private RowRecord currentSignature;
	private static System.Collections.Generic.Dictionary<int, HandlerEntry> switchTable;
	private static readonly System.Collections.Generic.Dictionary<System.Reflection.MethodBase, object> methodCache;
	private System.Type[] paramTypes;
	private Metrics[] handlers;
	private ValueBase pendingReceiver;
	private long bodyOffset;
	private bool inTryBlock;
	public DelegateCache(ValueTable context, System.Reflection.Module module) {
		tryFrames = new System.Collections.Generic.Stack<SavedState>();
		evalStack = new System.Collections.Generic.Stack<ValueBase>(16);
		execContext = context;
		Module = module;
		this.cmq();
	}
	public DelegateCache(ValueTable context) : this(context, typeof (DelegateCache).Module) {
	}
	static DelegateCache() {
		syncLock = new object();
		DelegateCache2 = new System.Collections.Generic.Dictionary<CallSiteKey, CallSiteTarget>(256);
		methodIdCache = new System.Collections.Generic.Dictionary<System.Reflection.MethodBase, int>(256);
		methodCache = new System.Collections.Generic.Dictionary<System.Reflection.MethodBase, object>();
		constantCache = new System.Collections.Generic.Dictionary<int, object>();
		DefaultType = typeof (DelegateHost);
		VoidType = typeof (void);
		ContextType = typeof (object[]);
		ObjectType = typeof (System.IntPtr);
		AssemblyType = typeof (System.Reflection.Assembly);
		MethodBaseType = typeof (System.Reflection.MethodBase);
		runtimeHelpersType = typeof (System.Runtime.CompilerServices.RuntimeHelpers);
	}
	private static void ApplyBinaryOperator(DelegateCache interpreter, ValueBase operand) {
		// The right operand was pushed last, so it is popped first. Reversing these two pops would
		// swap operands for non-commutative operators.
		ValueBase right = interpreter.PopStackValue();
		ValueBase left = interpreter.PopStackValue();
		interpreter.cnp(interpreter.ncf(left, right));
	}
	private static void LoadField(DelegateCache interpreter, ValueBase operand) {
		ValueBase target;
		System.Reflection.FieldInfo field;
		FieldReference fieldReference;
		object instance;
		int token = ((Int32Value) operand).Value();
		field = interpreter.nba(token);
		target = interpreter.PopStackValue();
		// A field reference on the stack is resolved to its value before the instance is read. A
		// null instance throws NullReferenceException instead of being passed to
		// FieldInfo.GetValue.
		fieldReference = ((object) target) as FieldReference;
		if (fieldReference != null) {
			target = interpreter.cml(fieldReference);
		}
		instance = target.abj();
		if (instance == null) {
			throw new System.NullReferenceException();
		}
		interpreter.cnp(ValueBase.byl(field.GetValue(instance), field.FieldType));
	}
	[System.Diagnostics.DebuggerNonUserCode]
	private System.Reflection.MethodBase ResolveMethodBase(int token) {
		PropertyBag properties = nbc(token);
		System.Reflection.MethodBase method = this.cml(token, properties);
		this.cml((System.Reflection.MemberInfo)method);
		return method;
	}
	/// <summary>
	/// Like PopStackValue, this looks at pendingValue before evalStack. When both are empty,
	/// Stack.Peek throws InvalidOperationException.
	/// </summary>
	private ValueBase TopOfStack() {
		return pendingValue ?? evalStack.Peek();
	}
	private static void StoreElement(DelegateCache interpreter, ValueBase operand) {
		// The value is on top, then the index, then the array, so they are popped in that order.
		object value = interpreter.PopStackValue().abj();
		long index = interpreter.nbj();
		System.Array array = (System.Array)interpreter.PopStackValue().abj();
		System.Type elementType = array.GetType().GetElementType();
		// long and ulong arrays are written directly after conversion to the element type. Enum
		// arrays pass their own element type to cml. All other arrays go through the same path
		// with typeof(long).
		if (elementType == typeof (long)) {
			ValueBase converted = ValueBase.byl(value, typeof (long));
			((long[]) array)[index] = (long)converted.abj();
			return;
		}
		if (elementType == typeof (ulong)) {
			ValueBase convertedUnsigned = ValueBase.byl(value, typeof (ulong));
			((ulong[]) array)[index] = (ulong)convertedUnsigned.abj();
			return;
		}
		if (elementType.IsEnum) {
			interpreter.cml(elementType, value, index, array);
			return;
		}
		interpreter.cml(typeof (long), value, index, array);
	}
	private object Execute(object[] args, System.Type[] parameterTypes, System.Type[] typeArguments, object[] callerArguments) {
		ncb();
		// A null argument array is replaced by an empty one, so later code never sees null.
		if (args == null) {
			args = Empty2<object>.Items;
		}
		callerArgs = callerArguments;
		paramTypes = parameterTypes;
		methodTypeArgs = typeArguments;
		localValues = this.cml(args);
		argumentValues = nbl();
		int index;
		MemoryBuffer buffer;
		StreamBinaryReader reader;
		System.Type returnType;
		object result;
		RetryOptions entry;
		try {
			buffer = new MemoryBuffer(bodyBytes);
			try {
				reader = bodyReaderInstance = new StreamBinaryReader((CustomStream) buffer);
				// The run state is reset on every call, so one instance can execute bodies one
				// after another.
				try {
					codeLength = (uint)((CustomStream)buffer).Close();
					finished = false;
					nullableOffset = default(System.Nullable<uint>);
					instructionOffset = 0u;
					exceptionOffset = 0u;
					this.cmn();
					nbi();
				}
				  finally {
					if (reader != null) {
						((System.IDisposable) reader).Dispose();
					}
				}
			}
			  finally {
				((System.IDisposable)buffer).Dispose();
			}
			returnType = this.cml(currentSignature.GetIndex(), false);
			// A value is popped only for a non-void return when something is left on the stack.
			// Otherwise the result is null.
			if (returnType != VoidType && HasPendingValues()) {
				result = ValueBase.byl(null, returnType).abj(this.PopStackValue()).abj();
			}
			else {
				result = null;
			}
		}
		  finally {
			for (index = 0; index < currentSignature.GetEntries().Length; index++) {
				entry = currentSignature.GetEntries()[index];
				if (entry.GetEnabled()) {
					ValueCopy copy = (ValueCopy)localValues[index];
					System.Type byRefType = this.cml(entry.GetRetryCount(), false);
					args[index] = ValueBase.byl(null, byRefType.GetElementType()).abj(copy.Target2()).abj();
				}
			}
			// Clearing these after the write-back drops references to caller data, so the instance
			// can run another body. The clearing must follow the loop because the loop reads
			// localValues.
			callerArgs = null;
			localValues = null;
			argumentValues = null;
		}
		return result;
	}
	private static byte[] ReadBody(StreamBinaryReader reader) {
		// The body is length-prefixed: an Int32 count followed by that many bytes.
		int length = reader.ReadInt32();
		byte[] body = new byte[length];
		reader.ReadBytesInto(body, 0, length);
		return body;
	}
	private static void CreateArray(DelegateCache interpreter, ValueBase operand) {
		int typeToken = ((Int32Value) operand).Value();
		System.Type elementType = interpreter.cml(typeToken, true);
		long index = interpreter.nbj();
		System.Array array = (System.Array)interpreter.PopStackValue().abj();
		DelegateCache target = interpreter;
		ArrayElementValue element = new ArrayElementValue();
		element.SetValues(array);
		element.bxc(elementType);
		element.SetIndex(index);
		target.cnp(element);
	}
	private long ReadSignatureToken(string encoded) {
		System.IO.MemoryStream stream = new System.IO.MemoryStream(Ascii85Decoder.Decode(encoded));
		StreamBinaryReader reader = new StreamBinaryReader((CustomStream) new MaskedStream(stream, nbz()));
		// The token is read as one Int64 from the decoded and masked bytes.
		long value = reader.ReadInt64();
		stream.Dispose();
		return value;
	}
	private static void ThrowUnsupported(DelegateCache interpreter, ValueBase operand) {
		throw new System.NotSupportedException(StringTable2.fmp(1901581193));
	}
	private static void DiscardTop(DelegateCache interpreter, ValueBase operand) {
		interpreter.cnj();
	}
	private static void LoadStaticField(DelegateCache interpreter, ValueBase operand) {
		int token = ((Int32Value) operand).Value();
		System.Reflection.FieldInfo field = interpreter.nba(token);
		// A static field has no instance, so the node carries null in its place.
		interpreter.cnp(new FieldReferenceNode(field, null));
	}
	private static void Passthrough(DelegateCache interpreter, ValueBase operand) {
		interpreter.cnp(operand);
	}
	private static void PushZero(DelegateCache interpreter, ValueBase operand) {
		interpreter.cnj(0);
	}
	private static void ConvertToByte(DelegateCache interpreter, ValueBase operand) {
		interpreter.cml(typeof (byte));
	}
	private static void PushFalse(DelegateCache interpreter, ValueBase operand) {
		interpreter.cnp(false);
	}
	private static void BranchIfEqual(DelegateCache interpreter, ValueBase operand) {
		// The jump to the operand's target is taken only when ncd returns false for the popped
		// pair.
		ValueBase right = interpreter.PopStackValue();
		if (!ncd(interpreter.PopStackValue(), right)) {
			uint target = ((BranchTarget) operand).gbt();
			interpreter.cml(target);
		}
	}
	private static void ConvertToBool(DelegateCache interpreter, ValueBase operand) {
		interpreter.cmq(false);
	}
	private static void CastReference(DelegateCache interpreter, ValueBase operand) {
		interpreter.cnf(false, false);
	}
	private static void ConvertToShort(DelegateCache interpreter, ValueBase operand) {
		interpreter.cml(typeof (short));
	}
	private static void ForwardValue(DelegateCache interpreter, ValueBase operand) {
		interpreter.cnp(operand);
	}
	private static void ConvertToInt(DelegateCache interpreter, ValueBase operand) {
		interpreter.cml(typeof (int));
	}
	/// <summary>
	/// This returns true as soon as any parameter is by-reference, and false for a method with no
	/// parameters.
	/// </summary>
	private static bool HasByRefParameter(System.Reflection.MethodBase method) {
		System.Reflection.ParameterInfo[] array = method.GetParameters();
		for (int i = 0; i < array.Length; i++) {
			System.Reflection.ParameterInfo parameter = array[i];
			if (parameter.ParameterType.IsByRef) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// An empty stack means pendingValue is null and evalStack holds nothing. Execute checks this
	/// before popping a return value.
	/// </summary>
	private bool HasPendingValues() {
		return pendingValue != null || evalStack.Count != 0;
	}
	private static void ReturnValue(DelegateCache interpreter, ValueBase operand) {
		interpreter.cqc();
	}
	private static void PushValue(DelegateCache interpreter, ValueBase operand) {
		interpreter.cnj(operand);
	}
	private static void SwitchOnValue(DelegateCache interpreter, ValueBase operand) {
		interpreter.cnh((int)((UShortValue) operand).GetValue());
	}
	private static void CompareValues(DelegateCache interpreter, ValueBase operand) {
		ValueBase right = interpreter.PopStackValue();
		ValueBase left = interpreter.PopStackValue();
		interpreter.cnp(interpreter.cml(left, right));
	}
	private static ChunkHeader ReadHandlerEntry(DelegateCache interpreter) {
		// Operands are popped in reverse push order: the timestamp is on top, then the payload,
		// then the version. The timestamp must have type code 13. The payload must have code 7 or
		// 9, and the version must have code 1. Any other combination throws
		// InvalidOperationException.
		ValueBase timestampValue = interpreter.PopStackValue();
		ValueBase payloadValue = interpreter.PopStackValue();
		ValueBase versionValue = interpreter.PopStackValue();
		if (timestampValue.byl() != 13) {
			throw new System.InvalidOperationException();
		}
		long timestamp = ((LongVariant) timestampValue).GetLong();
		int typeCode = payloadValue.byl();
		switch (typeCode) {
		case 7:
		case 9:
			byte[] payload = BlockEncryption.ToByteArray(payloadValue.abj());
			if (versionValue.byl() != 1) {
				throw new System.InvalidOperationException();
			}
			int version = ((Int32Value) versionValue).Value();
			ChunkHeader header = new ChunkHeader();
			header.Version(version);
			header.Payload(payload);
			header.Timestamp(timestamp);
			return header;
		}
		throw new System.InvalidOperationException();
	}
	/// <summary>
	/// The evaluation stack has up to two slots above evalStack. pendingValue is popped first and
	/// pendingReceiver then moves into it, so values cached there come out before anything in
	/// evalStack. Code that pushes must fill these slots in the matching order.
	/// </summary>
	private ValueBase PopStackValue() {
		ValueBase value = pendingValue;
		if (value != null) {
			pendingValue = pendingReceiver;
			pendingReceiver = null;
			return value;
		}
		return evalStack.Pop();
	}
	private static void ConditionalBranch(DelegateCache interpreter, ValueBase operand) {
		ValueBase right = interpreter.PopStackValue();
		// The jump is taken only when cnj returns true for the left and right operands.
		if (cnj(interpreter.PopStackValue(), right)) {
			uint target = ((BranchTarget) operand).gbt();
			interpreter.cml(target);
		}
	}
	private void SetFinished() {
		finished = true;
	}
	private void BeginTry(ValueBase operand) {
		// A nonzero flag on the stack saves the current exception offset and exception as a new
		// try frame before cqc runs. A zero flag skips the save.
		if (((Int32Value) this.PopStackValue()).Value() != 0) {
			tryFrames.Push(new SavedState(exceptionOffset,currentException));
			inTryBlock = false;
		}
		this.cqc();
	}
}
