/*
 * ArrayNode is a window over a ProtocolMessage array, defined by offset and length, so slices and
 * shallow clones can share one backing array. Constructors and setters that take elements register
 * this node with each compound child, in the child's parentNodes, or with each payload table, in
 * its bindings. Process walks the node stepwise on an ExecutionContext: an enabled node is pushed
 * whole, and a disabled one is replaced on the value stack by a disabled clone that emits one
 * element per call. DeepCopy copies the window recursively, deferring nodes already being copied
 * and patching them in at the end. Serialization stores the backing array, window bounds, empty
 * flag and disabled state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

[Serializable]
internal class ArrayNode : ConformanceLevelBase, IColumnLayout, ISerializable, IToggle2
{
	/// <summary>
	/// Leaves Elements unset with offset and length at 0, so Count is 0; only ClearElements among
	/// the element methods checks for a null array.
	/// </summary>
	protected internal ArrayNode(bool empty) : base(StringDecoder2.DecodeString(1581230005), true)
	{
		emptyFlag = empty;
	}

	/// <summary>
	/// The items array is kept, not copied, and the window starts at absolute index start.
	/// Registration loops over the whole array, not just the window. The ContainsKey checks matter
	/// because Dictionary.Add throws on a duplicate key, for example when the same child appears
	/// twice in items.
	/// </summary>
	protected internal ArrayNode(string name, ProtocolMessage[] items, int start, int count, bool empty) : base(name, true)
	{
		Elements = items;
		offset = start;
		length = count;
		CurrentLevel = 2;
		emptyFlag = empty;
		foreach (ProtocolMessage element in items)
		{
			if (element == null)
			{
				continue;
			}
			if (element.IsCompound())
			{
				ArrayNode node = element.GetChildNode();
				if (!node.parentNodes.ContainsKey(this))
				{
					// The char value is only a placeholder; parentNodes is read here only by its
					// keys.
					node.parentNodes.Add(this, '0');
				}
			}
			else if (element.HasPayload())
			{
				ConfigTable table = element.GetPayload();
				if (!table.bindings.ContainsKey(this))
				{
					table.bindings.Add(this, '0');
				}
			}
		}
	}

	/// <summary>
	/// Same as the window constructor, but also restores state; Clone uses it so a shallow copy
	/// keeps the toggle value.
	/// </summary>
	protected internal ArrayNode(string name, ProtocolMessage[] items, int start, int count, bool empty, bool stateValue) : base(name, true)
	{
		Elements = items;
		offset = start;
		length = count;
		CurrentLevel = 2;
		emptyFlag = empty;
		state = stateValue;
		foreach (ProtocolMessage element in items)
		{
			if (element == null)
			{
				continue;
			}
			if (element.IsCompound())
			{
				ArrayNode node = element.GetChildNode();
				if (!node.parentNodes.ContainsKey(this))
				{
					node.parentNodes.Add(this, '0');
				}
			}
			else if (element.HasPayload())
			{
				ConfigTable table = element.GetPayload();
				if (!table.bindings.ContainsKey(this))
				{
					table.bindings.Add(this, '0');
				}
			}
		}
	}

	/// <summary>
	/// Fills every slot with a fresh MarkerNode2 so the typed-array constructors below can
	/// overwrite each position; fresh markers need no parent registration.
	/// </summary>
	protected internal ArrayNode(int size, bool empty) : base(StringDecoder2.DecodeString(1581230005), true)
	{
		Elements = new ProtocolMessage[size];
		for (int i = 0; i < Elements.Length; i = checked(i + 1))
		{
			Elements[i] = new MarkerNode2();
		}
		offset = 0;
		length = size;
		CurrentLevel = 2;
		emptyFlag = empty;
	}

	public ArrayNode(ProtocolMessage[] items, bool empty) : base(StringDecoder2.DecodeString(1581230005), true)
	{
		Elements = items;
		offset = 0;
		length = items.Length;
		CurrentLevel = 2;
		emptyFlag = empty;
		foreach (ProtocolMessage element in items)
		{
			if (element == null)
			{
				continue;
			}
			if (element.IsCompound())
			{
				ArrayNode node = element.GetChildNode();
				if (!node.parentNodes.ContainsKey(this))
				{
					node.parentNodes.Add(this, '0');
				}
			}
			else if (element.HasPayload())
			{
				ConfigTable table = element.GetPayload();
				if (!table.bindings.ContainsKey(this))
				{
					table.bindings.Add(this, '0');
				}
			}
		}
	}

	public ArrayNode(ProtocolMessage[] items, bool empty, bool stateValue) : base(StringDecoder2.DecodeString(1581230005), true)
	{
		Elements = items;
		offset = 0;
		length = items.Length;
		CurrentLevel = 2;
		emptyFlag = empty;
		state = stateValue;
		foreach (ProtocolMessage element in items)
		{
			if (element == null)
			{
				continue;
			}
			if (element.IsCompound())
			{
				ArrayNode node = element.GetChildNode();
				if (!node.parentNodes.ContainsKey(this))
				{
					node.parentNodes.Add(this, '0');
				}
			}
			else if (element.HasPayload())
			{
				ConfigTable table = element.GetPayload();
				if (!table.bindings.ContainsKey(this))
				{
					table.bindings.Add(this, '0');
				}
			}
		}
	}

	/// <summary>
	/// Chains to the sized constructor, then replaces each placeholder marker with an
	/// IntegerValue6.
	/// </summary>
	public ArrayNode(int[] values, bool empty) : this(values.Length, empty)
	{
		for (int i = 0; i < values.Length; i = checked(i + 1))
		{
			Elements[i] = new IntegerValue6(values[i]);
		}
	}

	/// <summary>
	/// Each float is widened to double, so float input ends up stored exactly like double input, as
	/// NumericValue5.
	/// </summary>
	public ArrayNode(float[] values, bool empty) : this(values.Length, empty)
	{
		for (int i = 0; i < values.Length; i = checked(i + 1))
		{
			Elements[i] = new NumericValue5((double)values[i]);
		}
	}

	public ArrayNode(double[] values, bool empty) : this(values.Length, empty)
	{
		for (int i = 0; i < values.Length; i = checked(i + 1))
		{
			Elements[i] = new NumericValue5(values[i]);
		}
	}

	public ArrayNode(string[] values, bool empty) : this(values.Length, empty)
	{
		for (int i = 0; i < values.Length; i = checked(i + 1))
		{
			Elements[i] = new StringLiteral(values[i], true);
		}
	}

	/// <summary>
	/// Reads the same five keys that GetObjectData writes. The label is not stored and comes from
	/// the fixed decoded name passed to the base constructor; the disabled flag is applied
	/// afterwards through Disable.
	/// </summary>
	public ArrayNode(SerializationInfo info, StreamingContext context) : base(StringDecoder2.DecodeString(1581230005), true)
	{
		Elements = (ProtocolMessage[])info.GetValue(StringDecoder2.DecodeString(1580471055), typeof(ProtocolMessage[]));
		offset = (int)info.GetValue(StringDecoder2.DecodeString(1580718625), typeof(int));
		length = (int)info.GetValue(StringDecoder2.DecodeString(1580726757), typeof(int));
		emptyFlag = (bool)info.GetValue(StringDecoder2.DecodeString(1580225143), typeof(bool));
		if ((bool)info.GetValue(StringDecoder2.DecodeString(1581229639), typeof(bool)))
		{
			Disable();
		}
	}

	/// <summary>
	/// Returns true once the node needs no more steps. For example, a disabled node holding 2
	/// elements gives false on its first call, when its clone replaces it; the clone then gives
	/// false, false and finally true, after which its index is back to -1.
	/// </summary>
	public override bool Process(ExecutionContext context)
	{
		if (IsEnabled())
		{
			context.Push(this);
			return true;
		}
		if (iterationIndex == -1)
		{
			// The counter lives on a shallow clone that shares Elements, so iteration state is
			// never kept on the node that was on the stack.
			ArrayNode copy = (ArrayNode)Clone();
			copy.Disable();
			copy.iterationIndex = 0;
			context.GetValueStackView().Pop();
			((ObjectArrayList)context.GetValueStackView()).Append(copy);
			return false;
		}
		if (iterationIndex < Count())
		{
			ProtocolMessage element = GetElement(iterationIndex);
			// A nested node that is itself disabled is pushed to the context so it is expanded in
			// turn; every other element, including null, goes onto the value stack as it is.
			if (element != null && element.IsCompound() && element.GetChildNode().IsDisabled())
			{
				context.Push(element);
			}
			else
			{
				((ObjectArrayList)context.GetValueStackView()).Append(element);
			}
			iterationIndex++;
			return false;
		}
		iterationIndex = -1;
		return true;
	}

	public override string GetDescription()
	{
		return StringDecoder2.DecodeString(1581229654);
	}

	/// <summary>
	/// Keys that are not IntegerValue6 yield null. An integer key indexes the backing array
	/// directly, so it is an absolute index, not relative to the window.
	/// </summary>
	public virtual ProtocolMessage GetElement(ProtocolMessage key)
	{
		IntegerValue6 index = key as IntegerValue6;
		ProtocolMessage element;
		if (index == null)
		{
			element = null;
		}
		else
		{
			element = Elements[index.ToInt32()];
		}
		return element;
	}

	/// <summary>
	/// The index is relative to the window: with offset 2, index 1 reads Elements[3].
	/// </summary>
	public virtual ProtocolMessage GetElement(int index)
	{
		ProtocolMessage element = Elements[offset + index];
		return (element == null) ? null : element;
	}

	/// <summary>
	/// The cast throws InvalidCastException for an element that is not NumericValue3; GetDouble and
	/// GetFloat do the same.
	/// </summary>
	public virtual int GetInt(int index)
	{
		int result = ((NumericValue3)Elements[offset + index]).ToInt32();
		return result;
	}

	public virtual double GetDouble(int index)
	{
		double result = ((NumericValue3)Elements[offset + index]).ToDouble();
		return result;
	}

	public virtual float GetFloat(int index)
	{
		float result = ((NumericValue3)Elements[offset + index]).ToSingle();
		return result;
	}

	public virtual StringLiteral GetText(int index)
	{
		StringLiteral result = (StringLiteral)Elements[offset + index];
		return result;
	}

	public virtual ConfigTable GetBinding(int index)
	{
		ConfigTable result = (ConfigTable)Elements[offset + index];
		return result;
	}

	/// <summary>
	/// The value is registered with this node before it is stored; the index is window-relative, as
	/// in GetElement.
	/// </summary>
	public virtual void SetElement(int index, ProtocolMessage value)
	{
		if (value != null)
		{
			if (value.IsCompound())
			{
				ArrayNode node = value.GetChildNode();
				if (!node.parentNodes.ContainsKey(this))
				{
					node.parentNodes.Add(this, '0');
				}
			}
			else if (value.HasPayload())
			{
				ConfigTable table = value.GetPayload();
				if (!table.bindings.ContainsKey(this))
				{
					table.bindings.Add(this, '0');
				}
			}
		}
		Elements[offset + index] = value;
	}

	/// <summary>
	/// Only IntegerValue6 keys have any effect; other keys are ignored without error. The key is an
	/// absolute index into the backing array, which DeepCopy relies on when patching copies whose
	/// offset is 0.
	/// </summary>
	public virtual void SwapItems(ProtocolMessage key, ProtocolMessage value)
	{
		if (key is IntegerValue6)
		{
			bool flag = false;
			if (value != null)
			{
				if (value.IsCompound())
				{
					ArrayNode node = value.GetChildNode();
					if (!node.parentNodes.ContainsKey(this))
					{
						node.parentNodes.Add(this, '0');
					}
				}
				else if (value.HasPayload())
				{
					ConfigTable table = value.GetPayload();
					if (!table.bindings.ContainsKey(this))
					{
						table.bindings.Add(this, '0');
					}
					if (HasBinding(table))
					{
						flag = true;
					}
					else
					{
						// When the table is not bound directly, only the first existing binding
						// whose key Matches it has its entries Observe the stored value.
						foreach (KeyValuePair<ConfigTable, ProtocolMessage> keyValuePair in tableBindings)
						{
							if (keyValuePair.Key.Matches(table))
							{
								keyValuePair.Key.entries.Observe(keyValuePair.Value);
								break;
							}
						}
						// ContainsBinding also searches the chain of parent nodes, not just this
						// node's own bindings.
						if (ContainsBinding(table))
						{
							flag = true;
						}
					}
				}
			}
			Elements[((IntegerValue6)key).ToInt32()] = value;
			if (flag)
			{
				((IntegerValue6)key).ToInt32();
			}
		}
	}

	public virtual void SetText(int index, string text)
	{
		SetElement(index, new StringLiteral(text, isEnabled));
	}

	public virtual void SetDouble(int index, double value)
	{
		SetElement(index, new NumericValue5(value));
	}

	public virtual void SetInt(int index, int value)
	{
		SetElement(index, new IntegerValue6(value));
	}

	/// <summary>
	/// Writes window positions 0 to values.Length - 1 through SetDouble, so each value becomes a
	/// registered NumericValue5.
	/// </summary>
	public virtual void SetDoubles(double[] values)
	{
		for (int i = 0; i < values.Length; i = checked(i + 1))
		{
			SetDouble(i, values[i]);
		}
	}

	public virtual void SetFloats(float[] values)
	{
		for (int i = 0; i < values.Length; i = checked(i + 1))
		{
			SetDouble(i, (double)values[i]);
		}
	}

	/// <summary>
	/// Nulls the entire backing array, including slots outside this window, which every slice or
	/// shallow clone sharing the array also sees.
	/// </summary>
	public virtual void ClearElements()
	{
		if (Elements != null)
		{
			for (int i = 0; i < Elements.Length; i = checked(i + 1))
			{
				Elements[i] = null;
			}
		}
	}

	/// <summary>
	/// Searches absolute indices after start to the end, then wraps around from 0 up to start
	/// itself. With 4 elements and start 1 the order is 2, 3, 0, 1. The StringLiteral check looks
	/// only at element 0; every visited element is cast.
	/// </summary>
	public int IndexOfText(StringLiteral text, int start)
	{
		int result;
		if (Elements[0] is StringLiteral)
		{
			for (int i = start + 1; i < Elements.Length; i = checked(i + 1))
			{
				if (((StringLiteral)Elements[i]).Equals(text))
				{
					return i;
				}
			}
			for (int j = 0; j < start + 1; j = checked(j + 1))
			{
				if (((StringLiteral)Elements[j]).Equals(text))
				{
					return j;
				}
			}
			result = -1;
		}
		else
		{
			result = -1;
		}
		return result;
	}

	/// <summary>
	/// Stores the handler without the parent or binding registration that SetElement performs.
	/// </summary>
	public virtual void AssignAt(int index, ArgumentHandler handler)
	{
		Elements[offset + index] = handler;
	}

	public virtual int Count()
	{
		return length;
	}

	/// <summary>
	/// Validates against the window length and passes offset + start to the new node, so the slice
	/// begins at absolute index offset + start. For example, length 5 with start 1 and
	/// count 3 is accepted, while start 3 and count 3 throws.
	/// </summary>
	public virtual ArrayNode Slice(int start, int count)
	{
		if (start < 0 || start + count > length)
		{
			throw new ArgumentException(StringDecoder2.DecodeString(1581229692) + start.ToString() + StringDecoder2.DecodeString(1580704150) + count.ToString() + StringDecoder2.DecodeString(1580225709) + length.ToString() + StringDecoder2.DecodeString(1580704052));
		}
		return new ArrayNode(label, Elements, offset + start, count, emptyFlag);
	}

	/// <summary>
	/// The hash comes from the backing array reference, so slices and shallow clones of one array
	/// hash alike; DeepCopy keys its pending and copies maps by this value.
	/// </summary>
	public override int GetHashCode()
	{
		return Elements.GetHashCode();
	}

	/// <summary>
	/// Compares the whole backing arrays element by element, ignoring offset and length.
	/// </summary>
	public override bool Equals(object other)
	{
		bool result;
		if (other is ArrayNode)
		{
			ProtocolMessage[] array = ((ArrayNode)other).Elements;
			if (Elements.Length != array.Length)
			{
				result = false;
			}
			else
			{
				for (int i = 0; i < Elements.Length; i = checked(i + 1))
				{
					if (!Elements[i].Equals(array[i]))
					{
						return false;
					}
				}
				result = true;
			}
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Shallow copy: it shares Elements and the same window, and its iterationIndex starts again at
	/// -1. The constructor re-runs registration, so children also record the clone as a parent.
	/// </summary>
	public override object Clone()
	{
		ArrayNode node = new ArrayNode(label, Elements, offset, length, emptyFlag, state);
		if (IsDisabled())
		{
			node.Disable();
		}
		return node;
	}

	/// <summary>
	/// Copies the window into a new array starting at index 0; the element objects themselves are
	/// shared, not cloned.
	/// </summary>
	public override ProtocolMessage CloneMessage()
	{
		ArrayNode node = new ArrayNode(ToElementArray(), emptyFlag, state);
		if (IsDisabled())
		{
			node.Disable();
		}
		return node;
	}

	public bool IsEmpty()
	{
		return emptyFlag;
	}

	/// <summary>
	/// The deep argument is not used; it always does a full DeepCopy with fresh maps and resolution
	/// on.
	/// </summary>
	public virtual ConformanceLevelBase CreateLayout(bool deep)
	{
		return DeepCopy(new OrderedMap<int, Dictionary<int, List<ProtocolMessage>>>(), new Dictionary<int, ProtocolMessage>(), true);
	}

	/// <summary>
	/// Works on the window only. Layouts whose IsEmpty is true are shared as they are, other
	/// layouts are rebuilt through CreateLayout, other elements use CloneMessage, and null slots
	/// stay null.
	/// </summary>
	protected ProtocolMessage[] CopyElements(bool deep)
	{
		ProtocolMessage[] array = new ProtocolMessage[length];
		for (int i = 0; i < length; i = checked(i + 1))
		{
			ProtocolMessage element = GetElement(i);
			if (element != null)
			{
				if (element is IColumnLayout)
				{
					IColumnLayout layout = (IColumnLayout)element;
					if (layout.IsEmpty())
					{
						array[i] = element;
					}
					else
					{
						array[i] = layout.CreateLayout(deep);
					}
				}
				else
				{
					array[i] = element.CloneMessage();
				}
			}
		}
		return array;
	}

	/// <summary>
	/// The keys must match those read by the deserialization constructor.
	/// </summary>
	public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue(StringDecoder2.DecodeString(1580471055), Elements, typeof(ProtocolMessage[]));
		info.AddValue(StringDecoder2.DecodeString(1580718625), offset, typeof(int));
		info.AddValue(StringDecoder2.DecodeString(1580726757), length, typeof(int));
		info.AddValue(StringDecoder2.DecodeString(1580225143), emptyFlag, typeof(bool));
		info.AddValue(StringDecoder2.DecodeString(1581229639), IsDisabled(), typeof(bool));
	}

	/// <summary>
	/// Reads the window in order; each element must be NumericValue3, or the cast throws.
	/// </summary>
	public virtual int[] ToIntArray()
	{
		int[] array = new int[length];
		for (int i = 0; i < length; i = checked(i + 1))
		{
			array[i] = ((NumericValue3)GetElement(i)).ToInt32();
		}
		return array;
	}

	public virtual float[] ToFloatArray()
	{
		float[] array = new float[length];
		for (int i = 0; i < length; i = checked(i + 1))
		{
			array[i] = ((NumericValue3)GetElement(i)).ToSingle();
		}
		return array;
	}

	public virtual double[] ToDoubleArray()
	{
		double[] array = new double[length];
		for (int i = 0; i < length; i = checked(i + 1))
		{
			array[i] = ((NumericValue3)GetElement(i)).ToDouble();
		}
		return array;
	}

	public virtual string[] ToStringArray()
	{
		string[] array = new string[length];
		for (int i = 0; i < length; i = checked(i + 1))
		{
			array[i] = GetText(i).GetText();
		}
		return array;
	}

	/// <summary>
	/// Each element must be a SerializableFlag; its GetEnabled result becomes the entry.
	/// </summary>
	public virtual bool[] ToBoolArray()
	{
		bool[] array = new bool[length];
		for (int i = 0; i < length; i = checked(i + 1))
		{
			array[i] = ((SerializableFlag)GetElement(i)).GetEnabled();
		}
		return array;
	}

	public virtual ProtocolMessage[] ToElementArray()
	{
		ProtocolMessage[] array = new ProtocolMessage[length];
		for (int i = 0; i < length; i = checked(i + 1))
		{
			array[i] = GetElement(i);
		}
		return array;
	}

	public override string GetSummary()
	{
		return ToString();
	}

	public override string ToString()
	{
		// Shows the absolute range of the window, from offset to offset + length, along with the
		// current iteration index.
		string text = StringDecoder2.DecodeString(1580423844) + (IsDisabled() ? StringDecoder2.DecodeString(1580707054) : string.Empty) + label + StringDecoder2.DecodeString(1580210666) + offset.ToString() + StringDecoder2.DecodeString(1580709539) + (offset + length).ToString() + StringDecoder2.DecodeString(1580704150) + iterationIndex.ToString() + StringDecoder2.DecodeString(1580225720);
		return text;
	}

	public override string DescribeText()
	{
		StringBuilder stringBuilder = new StringBuilder();
		// The bracket strings depend on the disabled state. Each element is followed by a space,
		// so a space also comes before the closing bracket.
		stringBuilder.Append(IsDisabled() ? StringDecoder2.DecodeString(1580246873) : StringDecoder2.DecodeString(1580293795));
		for (int i = 0; i < Count(); i = checked(i + 1))
		{
			stringBuilder.Append(GetElement(i));
			stringBuilder.Append(' ');
		}
		stringBuilder.Append(IsDisabled() ? StringDecoder2.DecodeString(1580711058) : StringDecoder2.DecodeString(1580709332));
		string result = stringBuilder.ToString();
		return result;
	}

	/// <summary>
	/// The new value is passed on to the linked toggle, which may pass it on in turn.
	/// </summary>
	public void SetState(bool value)
	{
		state = value;
		if (linkedToggle != null)
		{
			linkedToggle.SetState(value);
		}
	}

	public bool GetState()
	{
		return state;
	}

	/// <summary>
	/// Returns the linked toggle reference itself, not a copy.
	/// </summary>
	public IToggle2 Clone5()
	{
		return linkedToggle;
	}

	public void SetLinkedToggle(IToggle2 toggle)
	{
		linkedToggle = toggle;
	}

	/// <summary>
	/// The pending map is keyed by source hash, then by owner hash, with a list of slot indexes.
	/// Adding this node on entry marks it as in progress, and entries are never removed. A nested
	/// element already in pending is not copied again; its slot stays null and is recorded for
	/// patching. For example, if node A holds itself at index 1, then pending[A][A] gets 1, A' is
	/// built, and resolution sets A'[1] to A'.
	/// </summary>
	public virtual ConformanceLevelBase DeepCopy(OrderedMap<int, Dictionary<int, List<ProtocolMessage>>> pending, Dictionary<int, ProtocolMessage> copies, bool deep = true, bool resolve = true)
	{
		if (!pending.ContainsKey(GetHashCode()))
		{
			pending[GetHashCode()] = new Dictionary<int, List<ProtocolMessage>>();
		}
		ProtocolMessage[] array = new ProtocolMessage[length];
		for (int i = 0; i < length; i = checked(i + 1))
		{
			// Reads the visible window, starting at offset in the backing array; the copy below
			// holds that window starting at index 0.
			ProtocolMessage element = Elements[offset + i];
			if (element is IColumnLayout)
			{
				IColumnLayout layout = (IColumnLayout)element;
				if (layout.IsEmpty())
				{
					array[i] = element;
				}
				else if (pending.ContainsKey(element.GetHashCode()))
				{
					if (!pending[element.GetHashCode()].ContainsKey(GetHashCode()))
					{
						pending[element.GetHashCode()][GetHashCode()] = new List<ProtocolMessage>();
					}
					pending[element.GetHashCode()][GetHashCode()].Add(new IntegerValue6(i));
				}
				else
				{
					// Nested copies pass resolve false, so only the outermost call patches
					// deferred slots, once every copy exists.
					array[i] = layout.DeepCopy(pending, copies, true, false);
				}
			}
			else if (element == null)
			{
				array[i] = null;
			}
			else
			{
				array[i] = element.CloneMessage();
			}
		}
		// This constructor registers the copied children with the new node. Its name is fixed, so
		// the label is restored through SetLabel.
		ArrayNode node = new ArrayNode(array, emptyFlag);
		node.offset = 0;
		node.CurrentLevel = CurrentLevel;
		node.SetLabel(label);
		if (IsDisabled())
		{
			node.Disable();
		}
		copies[GetHashCode()] = node;
		if (resolve)
		{
			foreach (int sourceKey in pending.GetKeys())
			{
				Dictionary<int, List<ProtocolMessage>> dictionary = pending[sourceKey];
				foreach (int ownerKey in dictionary.Keys)
				{
					foreach (ProtocolMessage slot in dictionary[ownerKey])
					{
						// FontDictionary owners are patched through their entries, keyed by the
						// slot message; other owners go through SwapItems, whose integer slot is
						// absolute. The copy's offset of 0 makes that match index i.
						IColumnLayout owner = (IColumnLayout)copies[ownerKey];
						if (owner is FontDictionary)
						{
							FontDictionary fontDictionary = (FontDictionary)owner;
							fontDictionary.GetEntries()[slot] = copies[sourceKey];
						}
						else
						{
							((IColumnLayout)copies[ownerKey]).SwapItems(slot, copies[sourceKey]);
						}
					}
				}
			}
		}
		return node;
	}

	/// <summary>
	/// Created lazily because the instance field initializers below call it; the comparer replaces
	/// ArrayNode's own content-based Equals and GetHashCode for these dictionary and set keys.
	/// </summary>
	private static IdentityComparer<ArrayNode> GetNodeComparer()
	{
		if (nodeComparer == null)
		{
			nodeComparer = new IdentityComparer<ArrayNode>();
		}
		return nodeComparer;
	}

	private static IdentityComparer<ConfigTable> GetTableComparer()
	{
		if (tableComparer == null)
		{
			tableComparer = new IdentityComparer<ConfigTable>();
		}
		return tableComparer;
	}

	/// <summary>
	/// Returns true if the node is a registered parent here or anywhere further up the chain of
	/// parents.
	/// </summary>
	internal bool ContainsNode(ArrayNode node)
	{
		bool result;
		if (parentNodes.ContainsKey(node))
		{
			result = true;
		}
		else
		{
			foreach (KeyValuePair<ArrayNode, char> keyValuePair in parentNodes)
			{
				if (keyValuePair.Key.ContainsNode(node))
				{
					return true;
				}
			}
			result = false;
		}
		return result;
	}

	private bool ContainsBinding(ConfigTable table)
	{
		bool result;
		if (tableBindings.ContainsKey(table))
		{
			result = true;
		}
		else
		{
			// The visited set starts with this node, so a cycle in parent links cannot lead back
			// into it.
			HashSet<ArrayNode> visited = new HashSet<ArrayNode>(GetNodeComparer()) { this };
			foreach (KeyValuePair<ArrayNode, char> keyValuePair in parentNodes)
			{
				if (keyValuePair.Key.ContainsBinding(table, visited))
				{
					return true;
				}
			}
			result = false;
		}
		return result;
	}

	private bool ContainsBinding(ConfigTable table, HashSet<ArrayNode> visited)
	{
		// HashSet.Add returns false for a node already visited, which ends recursion around
		// cycles.
		if (!visited.Add(this))
		{
			return false;
		}
		if (tableBindings.ContainsKey(table))
		{
			return true;
		}
		foreach (KeyValuePair<ArrayNode, char> keyValuePair in parentNodes)
		{
			if (keyValuePair.Key.ContainsBinding(table, visited))
			{
				return true;
			}
		}
		return false;
	}

	internal void FindElement(ProtocolMessage element)
	{
		for (int i = 0; i < Elements.Length; i = checked(i + 1))
		{
			if (Elements[i] == element)
			{
				break;
			}
		}
	}

	internal bool HasBinding(ConfigTable table)
	{
		return tableBindings.ContainsKey(table);
	}

	public void Touch()
	{
	}

	/// <summary>
	/// Every ArrayNode is compound and is its own child node, so storing one ArrayNode in another
	/// registers the container in this node's parentNodes.
	/// </summary>
	public override ArrayNode GetChildNode()
	{
		return this;
	}

	public override bool IsCompound()
	{
		return true;
	}

	/// <summary>
	/// Absolute index in Elements where the window starts.
	/// </summary>
	protected internal int offset;

	/// <summary>
	/// Number of elements in the window; Count returns it.
	/// </summary>
	protected internal int length;

	/// <summary>
	/// Backing array, possibly shared with slices and shallow clones of this node.
	/// </summary>
	protected internal ProtocolMessage[] Elements;

	protected bool emptyFlag;

	protected bool state;

	/// <summary>
	/// -1 means no iteration is in progress; otherwise it is the next window index that Process
	/// emits.
	/// </summary>
	private int iterationIndex = -1;

	protected IToggle2 linkedToggle;

	/// <summary>
	/// Containers that have registered this node, read by ContainsNode and ContainsBinding.
	/// </summary>
	private Dictionary<ArrayNode, char> parentNodes = new Dictionary<ArrayNode, char>(GetNodeComparer());

	private static IdentityComparer<ArrayNode> nodeComparer;

	/// <summary>
	/// Read by HasBinding, ContainsBinding and SwapItems; it uses the same kind of comparer as
	/// parentNodes.
	/// </summary>
	internal Dictionary<ConfigTable, ProtocolMessage> tableBindings = new Dictionary<ConfigTable, ProtocolMessage>(GetTableComparer());

	private static IdentityComparer<ConfigTable> tableComparer;
}
