internal sealed partial class ILInterpreter
{
	/// <summary>
	/// Compares two stack entries, choosing the rule by the left entry's csp() kind and casting the
	/// right entry to the wrapper that rule expects, so a right entry of a kind no branch expects
	/// makes that cast throw InvalidCastException. Kind 23 recurses, so references are compared by
	/// what they hold.
	/// </summary>
	private static bool ValuesEqual(StackEntry left, StackEntry right)
	{
		bool equal = false;
		int kind = left.csp();
		switch (kind)
		{
		case 7:
		{
			// A boxed right operand is widened with Convert.ToInt64 and compared to the int
			// widened to long, so Int32Value 5 equals a boxed 5 of any integral or enum type.
			if (right.csp() == 2)
			{
				equal = ((Int32Value)left).bgz() == System.Convert.ToInt64(((BoxedValue)right).csk());
			}
			else if (right.csp() == 17 && right.GetContent() == null)
			{
				equal = ((Int32Value)left).bgz() == 0;
			}
			else
			{
				equal = ((Int32Value)left).bgz() == ((Int32Value)right).bgz();
			}
			break;
		}
		case 22:
		{
			if (right.csp() == 2)
			{
				equal = ((Int64Value)left).cod() == System.Convert.ToInt64(((BoxedValue)right).csk());
			}
			else if (right.csp() == 17 && right.GetContent() == null)
			{
				equal = ((Int64Value)left).cod() == 0L;
			}
			else
			{
				equal = ((Int64Value)left).cod() == ((Int64Value)right).cod();
			}
			break;
		}
		case 15:
		{
			// Pointer comparisons accept a null kind-17 entry as IntPtr.Zero and wrap Int32Value
			// or Int64Value operands in an IntPtr before comparing.
			if (right.csp() == 17 && right.GetContent() == null)
			{
				equal = ((PointerValue)left).GetPointer() == System.IntPtr.Zero;
			}
			else if (right.csp() == 7)
			{
				equal = ((PointerValue)left).GetPointer() == new System.IntPtr(((Int32Value)right).bgz());
			}
			else if (right.csp() == 22)
			{
				equal = ((PointerValue)left).GetPointer() == new System.IntPtr(((Int64Value)right).cod());
			}
			else
			{
				equal = ((System.IntPtr)((PointerValue)left).GetPointer()) == ((PointerValue)right).GetPointer();
			}
			break;
		}
		case 6:
		{
			if (right.csp() == 17 && right.GetContent() == null)
			{
				equal = ((UIntPtrValue)left).cjx() == System.UIntPtr.Zero;
			}
			else if (right.csp() == 7)
			{
				// The int is reinterpreted as uint first, so Int32Value -1 becomes UIntPtr
				// 4294967295 rather than failing on a negative value.
				equal = ((UIntPtrValue)left).cjx() == new System.UIntPtr((uint)((Int32Value)right).bgz());
			}
			else if (right.csp() == 22)
			{
				equal = ((UIntPtrValue)left).cjx() == new System.UIntPtr((ulong)((Int64Value)right).cod());
			}
			else
			{
				equal = ((System.UIntPtr)((UIntPtrValue)left).cjx()) == ((UIntPtrValue)right).cjx();
			}
			break;
		}
		case 17:
		{
			// Kind 17 compares the two contents with the == operator and applies no numeric
			// conversion.
			equal = left.GetContent() == right.GetContent();
			break;
		}
		case 10:
		{
			// An ObjectValue is never equal to a null kind-17 entry; otherwise the two
			// GetPayload() results are compared with ==.
			if (right.csp() == 17 && right.GetContent() == null)
			{
				equal = false;
			}
			else
			{
				equal = ((ObjectValue)left).GetPayload() == ((ObjectValue)right).GetPayload();
			}
			break;
		}
		case 2:
		{
			// Two boxed values compare as Int64 numbers. A boxed null equals only null content,
			// and a non-null boxed value against null content leaves the result false.
			BoxedValue boxed = (BoxedValue)left;
			if (right.csp() == 2)
			{
				equal = System.Convert.ToInt64(boxed.csk()) == System.Convert.ToInt64(((BoxedValue)right).csk());
			}
			else if (boxed.csk() == null)
			{
				equal = right.GetContent() == null;
			}
			else if (right.GetContent() != null)
			{
				equal = System.Convert.ToInt64(boxed.csk()) == System.Convert.ToInt64(right.GetContent());
			}
			break;
		}
		case 8:
		{
			double first = ((DoubleValue)left).avs();
			double second = ((DoubleValue)right).avs();
			// Either side being NaN forces false. double.Equals alone would report NaN equal to
			// NaN, which is why the explicit check comes first.
			if (double.IsNaN(first) || double.IsNaN(second))
			{
				equal = false;
			}
			else
			{
				equal = first.Equals(second);
			}
			break;
		}
		case 1:
		case 21:
		{
			TypedValue first = (TypedValue)left;
			TypedValue second = (TypedValue)right;
			// Kinds 1 and 21 both cast to TypedValue and leave the decision to IsSameAs.
			equal = first.IsSameAs(second);
			break;
		}
		case 18:
		{
			FieldPointer first = (FieldPointer)left;
			FieldPointer second = (FieldPointer)right;
			// Two FieldPointer entries match only when their ctr() values are equal under == and
			// both ctt() results are the very same object.
			equal = first.ctr() == second.ctr() && object.ReferenceEquals(first.ctt(), second.ctt());
			break;
		}
		case 13:
		{
			IntegerOperand first = (IntegerOperand)left;
			IntegerOperand second = (IntegerOperand)right;
			equal = first.cju() == second.cju();
			break;
		}
		case 23:
		{
			ArrayElementRef first = (ArrayElementRef)left;
			ArrayElementRef second = (ArrayElementRef)right;
			// Compares the entries that the two ArrayElementRef values hold by calling this method
			// again, so nested references unwrap until a non-reference kind decides.
			equal = ILInterpreter.ValuesEqual(first.bdn(), second.bdn());
			break;
		}
		case 3:
		case 4:
		case 5:
		case 9:
		case 11:
		case 12:
		case 14:
		case 16:
		case 19:
		case 20:
		default:
		{
			// Every listed kind, and any kind not handled above, falls back to == on GetContent().
			equal = left.GetContent() == right.GetContent();
			break;
		}
		}
		return equal;
	}
	private void RunStream(System.IO.Stream stream, string name)
	{
		// Starts initialization from the stream at offset 0 and passes the name along unchanged.
		this.InitializeFromStream(stream, 0L, name);
	}
	private void SetPosition(long position)
	{
		// Translates an instruction offset into a reader position by subtracting LastValueStamp
		// and passes that to awx on the beh() source. For example, an offset of 120 with
		// LastValueStamp 20 passes 100.
		ByteSource2 source = this.CodeReaderSource.beh();
		source.awx(position - this.LastValueStamp);
	}
	private static void PushSameReference(ILInterpreter interpreter, StackEntry operand)
	{
		// Right is popped before left because left was pushed first. The pushed Int32Value is 1
		// when IsGreaterThan(left, right) holds and 0 otherwise.
		StackEntry right = interpreter.PopValue();
		StackEntry left = interpreter.PopValue();
		interpreter.PushOperand(new Int32Value(ILInterpreter.IsGreaterThan(left, right) ? 1 : 0));
	}
	private static void LoadField(ILInterpreter interpreter, StackEntry operand)
	{
		int token = ((Int32Value)operand).bgz();
		// The field comes from the token cache in GetFieldInfo, and only after that is the target
		// popped.
		System.Reflection.FieldInfo field = interpreter.GetFieldInfo(token);
		StackEntry target = interpreter.PopValue();
		// A LocalSlotMarker target is first resolved to the value it refers to, so a field can be
		// read through a reference as well as from a direct object.
		LocalSlotMarker marker = target as LocalSlotMarker;
		if (marker != null)
		{
			target = interpreter.ResolveReference(marker);
		}
		object instance = target.GetContent();
		// A null instance throws NullReferenceException before reflection is reached, instead of
		// FieldInfo.GetValue's own exception for a missing target.
		if (instance == null)
		{
			throw new System.NullReferenceException();
		}
		// The value is wrapped by css using the field's declared type rather than the runtime type
		// of the value.
		interpreter.PushOperand(StackEntry.css(field.GetValue(instance), field.FieldType));
	}
	private void PushInt32(int value)
	{
		this.PushOperand(new Int32Value(value));
	}
	private static void NewArray(ILInterpreter interpreter, StackEntry operand)
	{
		int typeToken = ((Int32Value)operand).bgz();
		// The element type comes from the token, and the length is popped next.
		System.Type elementType = interpreter.ResolveType(typeToken, true);
		StackEntry lengthEntry = interpreter.PopValue();
		int length;
		// Accepts an Int32Value, PointerValue or UIntPtrValue length and throws a plain Exception
		// for anything else. IntPtr.ToInt32 and UIntPtr.ToUInt32 throw OverflowException for
		// values that do not fit in 32 bits.
		Int32Value intLength = lengthEntry as Int32Value;
		if (intLength != null)
		{
			length = intLength.bgz();
		}
		else
		{
			PointerValue pointerLength = lengthEntry as PointerValue;
			if (pointerLength != null)
			{
				length = ((System.IntPtr)pointerLength.GetPointer()).ToInt32();
			}
			else
			{
				UIntPtrValue unsignedLength = lengthEntry as UIntPtrValue;
				if (unsignedLength != null)
				{
					// A uint above int.MaxValue becomes negative after the int cast, and
					// Array.CreateInstance then throws ArgumentOutOfRangeException.
					length = (int)((System.UIntPtr)unsignedLength.cjx()).ToUInt32();
				}
				else
				{
					throw new System.Exception();
				}
			}
		}
		// The array is built with the resolved element type, wrapped in an ArrayValue and pushed.
		System.Array array = System.Array.CreateInstance(elementType, length);
		ArrayValue arrayValue = new ArrayValue();
		arrayValue.SetElements(array);
		interpreter.PushOperand(arrayValue);
	}
	private static bool IsGreater(StackEntry left, StackEntry right)
	{
		bool greater = false;
		int kind = left.csp();
		switch (kind)
		{
		case 2:
		{
			long value = System.Convert.ToInt64(((BoxedValue)left).csk());
			// Example: a boxed 3 against Int64Value 2 recurses with Int64Value 3 and returns true.
			return ILInterpreter.IsGreater(new Int64Value(value), right);
		}
		case 7:
		{
			if (right.csp() == 2)
			{
				// Convert.ToInt32 throws OverflowException when the boxed value does not fit in an
				// int.
				int value = System.Convert.ToInt32(((BoxedValue)right).csk());
				return ILInterpreter.IsGreater(left, new Int32Value(value));
			}
			greater = ((Int32Value)left).bgz() > ((Int32Value)right).bgz();
			break;
		}
		case 22:
		{
			if (right.csp() == 2)
			{
				long value = System.Convert.ToInt64(((BoxedValue)right).csk());
				return ILInterpreter.IsGreater(left, new Int64Value(value));
			}
			if (right.csp() == 7)
			{
				// An Int32Value right is widened to long, so Int64Value 1 against Int32Value -1
				// compares 1 > -1 and returns true.
				long value = (long)((Int32Value)right).bgz();
				return ILInterpreter.IsGreater(left, new Int64Value(value));
			}
			greater = ((Int64Value)left).cod() > ((Int64Value)right).cod();
			break;
		}
		case 8:
		{
			double first = ((DoubleValue)left).avs();
			double second = ((DoubleValue)right).avs();
			// A NaN on either side makes the result false.
			if (double.IsNaN(first) || double.IsNaN(second))
			{
				greater = false;
			}
			else
			{
				greater = first > second;
			}
			break;
		}
		}
		return greater;
	}
	private StackEntry ReadConstant(CodeReader reader, byte kind)
	{
		switch (kind)
		{
		case 8:
		{
			return null;
		}
		case 12:
		{
			this.InstructionOffset += 1u;
			StringValue2 text = new StringValue2();
			text.ctz(reader.bep());
			return text;
		}
		case 3:
		case 5:
		{
			this.InstructionOffset += 4u;
			return new Int32Value(reader.bfd());
		}
		case 11:
		{
			this.InstructionOffset += 8u;
			return new Int64Value(reader.bff());
		}
		case 6:
		case 9:
		{
			this.InstructionOffset += 1u;
			TokenOperand token = new TokenOperand();
			token.bje(reader.beo());
			return token;
		}
		case 2:
		case 4:
		{
			this.InstructionOffset += 2u;
			IndexOperand index = new IndexOperand();
			index.bgx(reader.bfi());
			return index;
		}
		case 1:
		{
			this.InstructionOffset += 4u;
			SingleValue single = new SingleValue();
			single.cqf(reader.bfk());
			return single;
		}
		case 10:
		{
			this.InstructionOffset += 8u;
			DoubleValue number = new DoubleValue();
			number.avt(reader.bfl());
			return number;
		}
		case 0:
		{
			this.InstructionOffset += 4u;
			BranchOffset branch = new BranchOffset();
			branch.cok(reader.bfe());
			return branch;
		}
		case 7:
		{
			// Kind 7 reads a count followed by that many ints. The offset grows by 4 for the count
			// plus 4 per entry, so a count of 3 adds 16.
			int count = reader.bfd();
			Int32Value[] values = new Int32Value[count];
			for (int i = 0; i < count; i++)
			{
				values[i] = new Int32Value(reader.bfd());
			}
			this.InstructionOffset += (uint)((count + 1) * 4);
			ArrayValue table = new ArrayValue();
			table.SetElements(values);
			return table;
		}
		default:
		{
			throw new System.Exception(StringDecoder.GetString(1905223194));
		}
		}
	}
	private static void PushArithmetic(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry right = interpreter.PopValue();
		StackEntry left = interpreter.PopValue();
		// Pops right, then left, and pushes ComputeBitwiseAnd(left, right).
		interpreter.PushOperand(interpreter.ComputeBitwiseAnd(left, right));
	}
	private void StoreElement(System.Type elementType, object value, long index, System.Array array)
	{
		// The value goes through css with the element type, and its content is stored through
		// Array.SetValue, which throws for an index out of range or a value the element type
		// cannot take.
		StackEntry entry = StackEntry.css(value, elementType);
		array.SetValue(entry.GetContent(), index);
	}
	private static void PushArrayLength(ILInterpreter interpreter, StackEntry operand)
	{
		// The popped content is cast to System.Array, so a non-array throws InvalidCastException
		// and a null array throws NullReferenceException when Length is read.
		System.Array array = (System.Array)interpreter.PopValue().GetContent();
		interpreter.PushOperand(new Int32Value(array.Length));
	}
	private TypeDescriptor ReadTypeDescriptor(CodeReader reader)
	{
		switch (reader.beo())
		{
		case 3:
		{
			TypeSpecToken spec = new TypeSpecToken();
			spec.axo(reader.bet());
			spec.axs(reader.ben());
			spec.axq(reader.ben());
			spec.axy(reader.bfd());
			spec.axw(reader.bfd());
			int count = reader.bfc();
			global::MethodKey[] keys = new global::MethodKey[count];
			for (int i = 0; i < count; i++)
			{
				global::MethodKey key = new global::MethodKey();
				key.awc(1);
				key.awe(reader.bfd());
				keys[i] = key;
			}
			spec.axu(keys);
			return spec;
		}
		case 2:
		{
			ConstructorDescriptor constructor = new ConstructorDescriptor();
			global::MethodKey owner = new global::MethodKey();
			owner.awc(1);
			owner.awe(reader.bfd());
			constructor.cmb(owner);
			constructor.cmd(reader.bet());
			constructor.cmf(reader.ben());
			return constructor;
		}
		case 0:
		{
			// A Span reads its offset, then its size.
			Span span = new Span();
			span.SetOffset(reader.bfd());
			span.SetSize(reader.bfd());
			return span;
		}
		case 1:
		{
			// A Node reads its parent key, a flags byte, a label, its target key and then two
			// counted key lists, in that order.
			Node node = new Node();
			global::MethodKey parent = new global::MethodKey();
			parent.awc(1);
			parent.awe(reader.bfd());
			node.SetParent(parent);
			node.SetFlags(reader.beo());
			node.SetLabel(reader.bet());
			global::MethodKey target = new global::MethodKey();
			target.awc(1);
			target.awe(reader.bfd());
			node.SetTarget(target);
			int childCount = reader.bfc();
			global::MethodKey[] children = new global::MethodKey[childCount];
			for (int i = 0; i < childCount; i++)
			{
				global::MethodKey child = new global::MethodKey();
				child.awc(1);
				child.awe(reader.bfd());
				children[i] = child;
			}
			node.SetChildren(children);
			int extraCount = reader.bfc();
			global::MethodKey[] extras = new global::MethodKey[extraCount];
			for (int i = 0; i < extraCount; i++)
			{
				global::MethodKey extra = new global::MethodKey();
				extra.awc(1);
				extra.awe(reader.bfd());
				extras[i] = extra;
			}
			node.SetExtras(extras);
			return node;
		}
		case 4:
		{
			TypeNameDescriptor typeName = new TypeNameDescriptor();
			typeName.bdu(reader.bet());
			return typeName;
		}
		}
		throw new System.ArgumentOutOfRangeException();
	}
	private bool IsInstanceCompatible(StackEntry entry, System.Type targetType)
	{
		object value = entry.GetContent();
		if (value == null)
		{
			return true;
		}
		System.Type valueType = entry.csq() ?? value.GetType();
		if (valueType == targetType || targetType.IsAssignableFrom(valueType))
		{
			return true;
		}
		// Beyond plain assignability, only reference-to-reference cases get a second chance: COM
		// objects through an interface query, and remote proxies unconditionally.
		if (!valueType.IsValueType && !targetType.IsValueType)
		{
			if (System.Runtime.InteropServices.Marshal.IsComObject(value))
			{
				System.IntPtr comInterface = System.IntPtr.Zero;
				try
				{
					// GetComInterfaceForObject throws ArgumentException or InvalidCastException
					// when the interface is not available. Both are swallowed, so the pointer
					// stays zero and the method falls through to false.
					comInterface = System.Runtime.InteropServices.Marshal.GetComInterfaceForObject(value, targetType);
				}
				catch (System.ArgumentException)
				{
				}
				catch (System.InvalidCastException)
				{
				}
				if (comInterface != System.IntPtr.Zero)
				{
					try
					{
						// Releases the reference added by GetComInterfaceForObject. A failure here
						// is ignored and the answer stays true.
						System.Runtime.InteropServices.Marshal.Release(comInterface);
					}
					catch
					{
					}
					return true;
				}
			}
			else if (ILInterpreter.IsRemoteProxy(value))
			{
				return true;
			}
		}
		return false;
	}
	private static void ReturnFromFrame(ILInterpreter interpreter, StackEntry operand)
	{
		// Only calls chw, the same as ExitMethod.
		interpreter.chw();
	}
	private StackEntry BitwiseXor(StackEntry left, StackEntry right)
	{
		if (left.csp() == 7)
		{
			if (right.csp() == 7)
			{
				int first = ((Int32Value)left).bgz();
				int second = ((Int32Value)right).bgz();
				return new Int32Value(first ^ second);
			}
			if (right.csp() == 2)
			{
				int first = ((Int32Value)left).bgz();
				// Enum.GetUnderlyingType throws ArgumentException when the boxed content is not an
				// enum.
				System.Type underlying = System.Enum.GetUnderlyingType(right.GetContent().GetType());
				if (underlying == typeof(long) || underlying == typeof(ulong))
				{
					// For a ulong enum value above long.MaxValue, Convert.ToInt64 throws
					// OverflowException.
					long second = System.Convert.ToInt64(right.GetContent());
					return new Int64Value((long)first ^ second);
				}
				int secondInt = System.Convert.ToInt32(right.GetContent());
				return new Int32Value(first ^ secondInt);
			}
		}
		if (left.csp() == 22)
		{
			if (right.csp() == 22)
			{
				long first = ((Int64Value)left).cod();
				long second = ((Int64Value)right).cod();
				return new Int64Value(first ^ second);
			}
			if (right.csp() == 2)
			{
				long first = ((Int64Value)left).cod();
				long second = System.Convert.ToInt64(right.GetContent());
				return new Int64Value(first ^ second);
			}
		}
		if (left.csp() == 2)
		{
			if (right.csp() == 7)
			{
				int second = ((Int32Value)right).bgz();
				System.Type underlying = System.Enum.GetUnderlyingType(left.GetContent().GetType());
				if (underlying == typeof(long) || underlying == typeof(ulong))
				{
					long first = System.Convert.ToInt64(left.GetContent());
					return new Int64Value(first ^ (long)second);
				}
				int firstInt = System.Convert.ToInt32(left.GetContent());
				return new Int32Value(firstInt ^ second);
			}
			if (right.csp() == 22)
			{
				long first = System.Convert.ToInt64(left.GetContent());
				long second = ((Int64Value)right).cod();
				return new Int64Value(first ^ second);
			}
			if (right.csp() == 2)
			{
				System.Type leftUnderlying = System.Enum.GetUnderlyingType(left.GetContent().GetType());
				System.Type rightUnderlying = System.Enum.GetUnderlyingType(right.GetContent().GetType());
				if (leftUnderlying == typeof(long) || leftUnderlying == typeof(ulong) || rightUnderlying == typeof(long) || rightUnderlying == typeof(ulong))
				{
					long first = System.Convert.ToInt64(left.GetContent());
					long second = System.Convert.ToInt64(right.GetContent());
					return new Int64Value(first ^ second);
				}
				int firstInt = System.Convert.ToInt32(left.GetContent());
				int secondInt = System.Convert.ToInt32(right.GetContent());
				return new Int32Value(firstInt ^ secondInt);
			}
		}
		throw new System.InvalidOperationException();
	}
	private static void PushCompareLess(ILInterpreter interpreter, StackEntry operand)
	{
		// Pops right, then left, and pushes 1 or 0 from IsLessThan2(left, right).
		StackEntry right = interpreter.PopValue();
		StackEntry left = interpreter.PopValue();
		interpreter.PushOperand(new Int32Value(ILInterpreter.IsLessThan2(left, right) ? 1 : 0));
	}
	private static void SetStrictMode(ILInterpreter interpreter, StackEntry operand)
	{
		// Calls ConvertToUIntPtr(true) and ignores the operand.
		interpreter.ConvertToUIntPtr(true);
	}
	private static void PushTypeLiteral(ILInterpreter interpreter, StackEntry operand)
	{
		// Passes the object type to cdg. PushInt64Type and PushFloatType do the same with long and
		// float.
		interpreter.cdg(TypeHelper.ObjectType);
	}
	private static void NoOp(ILInterpreter interpreter, StackEntry operand)
	{
	}
	private static StackEntry MultiplyInt64(StackEntry left, StackEntry right, bool checkOverflow, bool unsigned)
	{
		if (!unsigned)
		{
			long first = ((Int64Value)left).cod();
			long second = ((Int64Value)right).cod();
			long product;
			if (checkOverflow)
			{
				product = checked(first * second);
			}
			else
			{
				product = first * second;
			}
			return new Int64Value(product);
		}
		ulong firstUnsigned = (ulong)((Int64Value)left).cod();
		ulong secondUnsigned = (ulong)((Int64Value)right).cod();
		ulong unsignedProduct;
		if (checkOverflow)
		{
			unsignedProduct = checked(firstUnsigned * secondUnsigned);
		}
		else
		{
			unsignedProduct = firstUnsigned * secondUnsigned;
		}
		return new Int64Value((long)unsignedProduct);
	}
	private System.Reflection.MethodBase ResolveMethod(Node node)
	{
		System.Type declaringType = this.ResolveType(node.GetParent().awd(), false);
		System.Reflection.BindingFlags flags = ILInterpreter.GetBindingFlags(node.IsBitTwoSet());
		global::MethodKey[] extras = node.GetExtras();
		System.Type[] typeArguments = null;
		if (extras != null)
		{
			typeArguments = new System.Type[extras.Length];
			for (int i = 0; i < typeArguments.Length; i++)
			{
				global::MethodKey extra = extras[i];
				if (extra != null)
				{
					typeArguments[i] = this.ResolveType(extra.awd(), true);
				}
			}
		}
		// Every method with the node's label is scored by MatchGenericSignature, and the
		// highest-scoring match wins. On a tie the earlier candidate is kept, because the score
		// must be strictly greater.
		System.Reflection.MemberInfo[] members = declaringType.GetMember(node.GetLabel(), System.Reflection.MemberTypes.Method, flags);
		System.Reflection.MethodInfo best = null;
		int bestScore = -1;
		foreach (System.Reflection.MethodInfo candidate in members)
		{
			int score;
			if (ILInterpreter.MatchGenericSignature(candidate, node, typeArguments, out score) && score > bestScore)
			{
				best = candidate;
				bestScore = score;
			}
		}
		if (best == null)
		{
			// No match throws an Exception whose message is formatted with the type name and
			// label.
			throw new System.Exception(string.Format(StringDecoder.GetString(1905223266), declaringType.Name, node.GetLabel()));
		}
		// The winner is closed with the resolved type arguments.
		return best.MakeGenericMethod(typeArguments);
	}
	private static void InvokeMethod(ILInterpreter interpreter, StackEntry operand)
	{
		// Calls ApplyBinaryWithFlags with both flags false and ignores the operand.
		interpreter.ApplyBinaryWithFlags(false, false);
	}
	private int GetVersionCode2()
	{
		return -1373294254;
	}
	private static void LeaveProtectedRegion(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry depthEntry = interpreter.PopValue();
		if (depthEntry.csp() != 7)
		{
			throw new System.InvalidOperationException();
		}
		int depth = ((Int32Value)depthEntry).bgz();
		System.Collections.Generic.Stack<ILInterpreter.MethodBodyEntry> callStack = interpreter.GetCallStack();
		if (callStack.Count < 2)
		{
			throw new System.InvalidOperationException();
		}
		using (ILInterpreter.MethodBodyEntry current = callStack.Pop())
		{
			if (current == null || current.cif.biq() != depth)
			{
				throw new System.InvalidOperationException();
			}
			ILInterpreter.MethodBodyEntry caller = callStack.Peek();
			// The offset is advanced by cif.biw() only after RestoreState(caller), so the jump
			// counts from whatever InstructionOffset holds once the caller's state is back. The
			// reader is then repositioned to match.
			interpreter.RestoreState(caller);
			interpreter.InstructionOffset += (uint)current.cif.biw();
			interpreter.SetPosition((long)interpreter.InstructionOffset);
		}
	}
	private void RunLoop(bool nested)
	{
		uint endOffset = this.CodeOffset;
		while (true)
		{
			try
			{
				while (!this.StopRequested)
				{
					// A pending btn target takes priority over the end check. The offset and
					// reader position move there, btn is cleared, and the instruction at the
					// target is dispatched in the same pass, even when the target is at or past
					// the end.
					if (this.btn.HasValue)
					{
						this.InstructionOffset = this.btn.Value;
						this.SetPosition((long)this.InstructionOffset);
						this.btn = default(System.Nullable<uint>);
					}
					else if (this.InstructionOffset >= endOffset)
					{
						break;
					}
					this.DispatchInternalCall();
				}
			}
			catch (System.Exception exception)
			{
				// Exceptions go to DispatchExceptionHandlers, and any exception it raises escapes.
				// The outermost call then re-enters once with nested true and stops after that
				// call returns. A nested call loops again instead, so recursion never goes deeper
				// than one level.
				this.DispatchExceptionHandlers(exception, 0u);
				if (!nested)
				{
					this.RunLoop(true);
					break;
				}
				continue;
			}
			break;
		}
	}
	private static System.Exception CreateAccessException(string memberName, string accessorName)
	{
		string message = StringDecoder.GetString(1905222916) + memberName + StringDecoder.GetString(1905222952);
		string detail = StringDecoder.GetString(1905223423) + accessorName + StringDecoder.GetString(1905222952);
		return new System.MethodAccessException(ILInterpreter.cel(message, detail));
	}
	private void EnterCall(StackEntry operand)
	{
		// Pops an Int32Value flag. When it is nonzero, a scope holding the current offset and
		// ThisObject is pushed and TailCallPending is cleared. cdr runs in either case, and the
		// operand is not used.
		if (((Int32Value)this.PopValue()).bgz() != 0)
		{
			this.ScopeStack.Push(new ILInterpreter.ExecutionScope(this.InstructionOffset, this.ThisObject));
			this.TailCallPending = false;
		}
		this.cdr();
	}
	private static void PushInt64Type(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.cdg(typeof(long));
	}
	private static void ExitMethod(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.chw();
	}
	private static void FullFence(ILInterpreter interpreter, StackEntry operand)
	{
		// Issues a full memory barrier through Thread.MemoryBarrier and ignores both arguments.
		System.Threading.Thread.MemoryBarrier();
	}
	private System.Reflection.FieldInfo GetFieldInfo(int token)
	{
		System.Collections.Generic.Dictionary<int, object> cache = ILInterpreter.TokenObjects;
		System.Threading.Monitor.Enter(cache);
		System.Reflection.FieldInfo result;
		try
		{
			bool cacheable = true;
			object cached;
			System.Reflection.FieldInfo field;
			if (ILInterpreter.TokenObjects.TryGetValue(token, out cached))
			{
				// A cached object is cast to FieldInfo, so a token cached with another kind of
				// object throws InvalidCastException here.
				field = (System.Reflection.FieldInfo)cached;
			}
			else
			{
				global::MethodKey signature = this.ReadTypeSignature(token);
				field = this.ResolveFieldInfo(token, signature, ref cacheable);
				// A newly resolved field is cached only when ResolveFieldInfo leaves cacheable
				// true. Otherwise it is resolved again on every call.
				if (cacheable)
				{
					ILInterpreter.TokenObjects.Add(token, field);
				}
			}
			// EnsureSecurityTransparent runs on cache hits as well as misses, and still inside the
			// lock.
			this.EnsureSecurityTransparent(field);
			result = field;
		}
		finally
		{
			System.Threading.Monitor.Exit(cache);
		}
		return result;
	}
	private static void ClearPendingFlag(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.ConvertToIntPtr(false);
	}
	private void ApplyBinaryOp(bool unsigned)
	{
		// Pops right, then left, and pushes Divide(left, right, unsigned).
		StackEntry right = this.PopValue();
		StackEntry left = this.PopValue();
		this.PushOperand(ILInterpreter.Divide(left, right, unsigned));
	}
	private static void PushFloatType(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.cdg(typeof(float));
	}
	private static void JumpIfTrue(ILInterpreter interpreter, StackEntry operand)
	{
		// Right is popped first, so the inline PopValue yields left. When left is greater than
		// right, the BranchOffset target goes to SetLastToken.
		StackEntry right = interpreter.PopValue();
		if (ILInterpreter.IsGreater(interpreter.PopValue(), right))
		{
			uint target = ((BranchOffset)operand).coj();
			interpreter.SetLastToken(target);
		}
	}
	private static ILInterpreter.CompiledMethod BuildDelegate(System.Reflection.MethodBase method, bool useVirtualCall)
	{
		System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(string.Empty, TypeHelper.ObjectType, new System.Type[]
		{
			TypeHelper.ObjectType,
			ILInterpreter.ObjectArrayType
		}, typeof(ILInterpreter).Module, true);
		System.Reflection.Emit.ILGenerator il = dynamicMethod.GetILGenerator();
		System.Reflection.ParameterInfo[] parameters = method.GetParameters();
		System.Type[] parameterTypes = new System.Type[parameters.Length];
		bool hasByRef = false;
		for (int i = 0; i < parameters.Length; i++)
		{
			System.Type parameterType = parameters[i].ParameterType;
			if (parameterType.IsByRef)
			{
				hasByRef = true;
				// A by-ref parameter stores its element type, so its local holds the value and its
				// address can be passed later.
				parameterType = parameterType.GetElementType();
			}
			parameterTypes[i] = parameterType;
		}
		System.Reflection.Emit.LocalBuilder[] locals = new System.Reflection.Emit.LocalBuilder[parameterTypes.Length];
		if (locals.Length != 0)
		{
			// InitLocals is set only when there is at least one local.
			dynamicMethod.InitLocals = true;
		}
		for (int i = 0; i < parameterTypes.Length; i++)
		{
			locals[i] = il.DeclareLocal(parameterTypes[i]);
		}
		for (int i = 0; i < parameterTypes.Length; i++)
		{
			// Loads args[i], converts it with EmitUnboxAny to the parameter type and stores it in
			// the matching local.
			il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
			ILInterpreter.EmitLoadInt32(il, i);
			il.Emit(System.Reflection.Emit.OpCodes.Ldelem_Ref);
			ILInterpreter.EmitUnboxAny(il, parameterTypes[i]);
			il.Emit(System.Reflection.Emit.OpCodes.Stloc, locals[i]);
		}
		if (hasByRef)
		{
			// With any by-ref parameter, the call sits in a try block, so the finally below copies
			// ref and out values back into the array even when the call throws.
			il.BeginExceptionBlock();
		}
		if (!method.IsStatic && !method.IsConstructor)
		{
			il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
			System.Type declaringType = method.DeclaringType;
			// A value-type target is unboxed to a managed pointer, so the call works on the boxed
			// instance itself, and a plain call replaces callvirt.
			if (declaringType.IsValueType)
			{
				il.Emit(System.Reflection.Emit.OpCodes.Unbox, declaringType);
				useVirtualCall = false;
			}
			else
			{
				ILInterpreter.EmitCastIfNeeded(il, declaringType);
			}
		}
		for (int i = 0; i < parameterTypes.Length; i++)
		{
			if (parameters[i].ParameterType.IsByRef)
			{
				// By-ref parameters receive the local's address, and the rest receive its value.
				il.Emit(System.Reflection.Emit.OpCodes.Ldloca_S, locals[i]);
			}
			else
			{
				il.Emit(System.Reflection.Emit.OpCodes.Ldloc, locals[i]);
			}
		}
		if (method.IsConstructor)
		{
			// Constructors use newobj, which is why no target was loaded above. The new object is
			// passed to chc with the declaring type.
			il.Emit(System.Reflection.Emit.OpCodes.Newobj, (System.Reflection.ConstructorInfo)method);
			ILInterpreter.chc(il, method.DeclaringType);
		}
		else
		{
			System.Reflection.MethodInfo methodInfo = (System.Reflection.MethodInfo)method;
			if (useVirtualCall && !method.IsStatic)
			{
				il.EmitCall(System.Reflection.Emit.OpCodes.Callvirt, methodInfo, null);
			}
			else
			{
				il.EmitCall(System.Reflection.Emit.OpCodes.Call, methodInfo, null);
			}
			if (methodInfo.ReturnType == ILInterpreter.VoidType)
			{
				// A void method pushes null, so the delegate always returns an object.
				il.Emit(System.Reflection.Emit.OpCodes.Ldnull);
			}
			else
			{
				ILInterpreter.chc(il, methodInfo.ReturnType);
			}
		}
		if (hasByRef)
		{
			System.Reflection.Emit.LocalBuilder resultLocal = il.DeclareLocal(TypeHelper.ObjectType);
			// The result is kept in a local because the evaluation stack is emptied when the try
			// block is left, so it is reloaded after the block ends.
			il.Emit(System.Reflection.Emit.OpCodes.Stloc, resultLocal);
			il.BeginFinallyBlock();
			for (int i = 0; i < parameterTypes.Length; i++)
			{
				if (parameters[i].ParameterType.IsByRef)
				{
					il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
					ILInterpreter.EmitLoadInt32(il, i);
					il.Emit(System.Reflection.Emit.OpCodes.Ldloc, locals[i]);
					// Each by-ref local is written back to args[i], boxed when its type is a value
					// type or its root element type is a generic parameter.
					if (locals[i].LocalType.IsValueType || TypeHelper.GetRootElementType(locals[i].LocalType).IsGenericParameter)
					{
						il.Emit(System.Reflection.Emit.OpCodes.Box, locals[i].LocalType);
					}
					il.Emit(System.Reflection.Emit.OpCodes.Stelem_Ref);
				}
			}
			il.EndExceptionBlock();
			il.Emit(System.Reflection.Emit.OpCodes.Ldloc, resultLocal);
		}
		il.Emit(System.Reflection.Emit.OpCodes.Ret);
		return (ILInterpreter.CompiledMethod)dynamicMethod.CreateDelegate(typeof(ILInterpreter.CompiledMethod));
	}
	private StackEntry ResolveReference(LocalSlotMarker reference)
	{
		int kind = reference.csp();
		switch (kind)
		{
		case 1:
		case 21:
		{
			TypedValue typed = (TypedValue)reference;
			return StackEntry.css(typed.ReadValue(), typed.GetValueType());
		}
		case 13:
		{
			return this.LocalValues[((IntegerOperand)reference).cju()];
		}
		case 18:
		{
			FieldPointer pointer = (FieldPointer)reference;
			return StackEntry.css(pointer.ctt().GetValue(pointer.ctr()), null);
		}
		case 23:
		{
			return ((ArrayElementRef)reference).bdn();
		}
		}
		throw new System.ArgumentOutOfRangeException();
	}
	private static void LoadIndirect(ILInterpreter interpreter, StackEntry operand)
	{
		// Calls PushComparison(true, false) and ignores the operand.
		interpreter.PushComparison(true, false);
	}
	public static void StableSort<T>(T[] items, System.Comparison<T> comparison)
	{
		System.Collections.Generic.KeyValuePair<int, T>[] keys = new System.Collections.Generic.KeyValuePair<int, T>[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			keys[i] = new System.Collections.Generic.KeyValuePair<int, T>(i, items[i]);
		}
		System.Array.Sort<System.Collections.Generic.KeyValuePair<int, T>, T>(keys, items, new ILInterpreter.ComparisonAdapter<T>(comparison));
	}
	private static void LoadLocal(ILInterpreter interpreter, StackEntry operand)
	{
		// The index comes from TokenOperand.bjd(). The entry at that index in buf is stored in a
		// new ArrayElementRef, and that reference is pushed; ResolveReference later reads it back
		// through bdn().
		TokenOperand token = (TokenOperand)operand;
		ArrayElementRef reference = new ArrayElementRef();
		reference.bdo(interpreter.buf[(int)token.bjd()]);
		interpreter.PushOperand(reference);
	}
	private static void JumpTo(ILInterpreter interpreter, StackEntry operand)
	{
		// Passes the IndexOperand's bgw() value to PushLocal.
		interpreter.PushLocal(((IndexOperand)operand).bgw());
	}
	private static void PushDuplicate(ILInterpreter interpreter, StackEntry operand)
	{
		// Pushes the operand entry itself, not a popped stack value.
		interpreter.PushOperand(operand);
	}
	private static StackEntry Multiply(StackEntry left, StackEntry right, bool checkOverflow, bool unsigned)
	{
		if (left.csp() == 7)
		{
			if (right.csp() == 7)
			{
				if (!unsigned)
				{
					int first = ((Int32Value)left).bgz();
					int second = ((Int32Value)right).bgz();
					int product;
					if (checkOverflow)
					{
						product = checked(first * second);
					}
					else
					{
						product = first * second;
					}
					return new Int32Value(product);
				}
				// Unsigned 32-bit multiplication reinterprets the bits. (uint)-1 * 2 throws under
				// checkOverflow, and unchecked it gives 0xFFFFFFFE, returned as -2.
				uint firstUnsigned = (uint)((Int32Value)left).bgz();
				uint secondUnsigned = (uint)((Int32Value)right).bgz();
				uint unsignedProduct;
				if (checkOverflow)
				{
					unsignedProduct = checked(firstUnsigned * secondUnsigned);
				}
				else
				{
					unsignedProduct = firstUnsigned * secondUnsigned;
				}
				return new Int32Value((int)unsignedProduct);
			}
			if (right.csp() == 22)
			{
				// Widening uses a signed cast, so an Int32Value of -1 becomes -1L even on the
				// unsigned path, where it is then treated as ulong.MaxValue.
				return ILInterpreter.MultiplyInt64(new Int64Value((long)((Int32Value)left).bgz()), right, checkOverflow, unsigned);
			}
			if (right.csp() == 2)
			{
				System.Type underlying = System.Enum.GetUnderlyingType(right.GetContent().GetType());
				if (underlying == typeof(long) || underlying == typeof(ulong))
				{
					return ILInterpreter.MultiplyInt64(new Int64Value((long)((Int32Value)left).bgz()), new Int64Value(System.Convert.ToInt64(right.GetContent())), checkOverflow, unsigned);
				}
				// An enum with an underlying type narrower than 64 bits is converted to Int32Value
				// and re-enters the 32-bit path.
				return ILInterpreter.Multiply(left, new Int32Value(System.Convert.ToInt32(right.GetContent())), checkOverflow, unsigned);
			}
		}
		if (left.csp() == 22)
		{
			if (right.csp() == 22)
			{
				return ILInterpreter.MultiplyInt64(left, right, checkOverflow, unsigned);
			}
			if (right.csp() == 7)
			{
				return ILInterpreter.MultiplyInt64(left, new Int64Value((long)((Int32Value)right).bgz()), checkOverflow, unsigned);
			}
			if (right.csp() == 2)
			{
				System.Type underlying = System.Enum.GetUnderlyingType(right.GetContent().GetType());
				if (underlying == typeof(long) || underlying == typeof(ulong))
				{
					return ILInterpreter.MultiplyInt64(left, new Int64Value(System.Convert.ToInt64(right.GetContent())), checkOverflow, unsigned);
				}
				return ILInterpreter.MultiplyInt64(left, new Int64Value((long)System.Convert.ToInt32(right.GetContent())), checkOverflow, unsigned);
			}
		}
		if (left.csp() == 8 && right.csp() == 8)
		{
			DoubleValue product = new DoubleValue();
			product.avt(((DoubleValue)left).avs() * ((DoubleValue)right).avs());
			return product;
		}
		if (left.csp() == 2)
		{
			System.Type underlying = System.Enum.GetUnderlyingType(left.GetContent().GetType());
			if (underlying == typeof(long) || underlying == typeof(ulong))
			{
				// A boxed left is converted according to its underlying type, and the recursive
				// call then dispatches on the right operand's kind.
				return ILInterpreter.Multiply(new Int64Value(System.Convert.ToInt64(left.GetContent())), right, checkOverflow, unsigned);
			}
			return ILInterpreter.Multiply(new Int32Value(System.Convert.ToInt32(left.GetContent())), right, checkOverflow, unsigned);
		}
		throw new System.InvalidOperationException();
	}
}
