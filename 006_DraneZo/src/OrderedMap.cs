/*
 * A Dictionary that also records its keys in first-insertion order in a side list, kept in step by
 * the members declared here and carried through serialization under one extra key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
internal sealed class OrderedMap<T0, T1> : Dictionary<T0, T1>
{
	/// <summary>
	/// Gets order of keys.
	/// </summary>
	private List<T0> _keysOrder = new List<T0>();

	public OrderedMap()
	{
    }

	public OrderedMap(int capacity) : base(capacity) { }

    public OrderedMap(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
	{
        // Restores the order list that GetObjectData stored under the same lookup key.
        this._keysOrder = (List<T0>)serializationInfo.GetValue(StringTable5.Lookup(-845027246), typeof(List<T0>));
	}

    public new T1 this[T0 key]
	{
		get
		{
			return base[key];
		}
		set
		{
			// Overwriting an existing key keeps its original position; only a new key is appended
			// to the order.
			if (!base.ContainsKey(key))
			{
				this._keysOrder.Add(key);
			}

			base[key] = value;
		}
	}

    public ICollection<T0> GetKeys()
	{
        OrderedMap<T0, T1> p = this;
        // Returns the live list itself, so changes made through it are not reflected in the
        // dictionary.
        return p._keysOrder;
	}

    public void AddEntry(T0 key, T1 value)
	{
		this[key] = value;
	}

    public void AddPair(KeyValuePair<T0, T1> item)
	{
		this[item.Key] = item.Value;
	}

    public void ClearAll()
	{
		this._keysOrder.Clear();
		base.Clear();
	}

    public bool RemoveKey(T0 key)
	{
		// The order list is touched only when the dictionary actually held the key.
		if (!base.Remove(key))
		{
			return false;
		}

		this._keysOrder.Remove(key);
		return true;
	}

    public bool RemovePair(KeyValuePair<T0, T1> item)
	{
		return RemoveKey(item.Key);
	}

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		//serialize the base class members
		base.GetObjectData(info, context);

		//Serialize the Dictionary Key-Order  
		info.AddValue(StringTable5.Lookup(-845027246), this._keysOrder, typeof(List<T0>));
	}

	public void ForgetKey(T0 key)
	{
	}
}
