/*
 * Keeps an immutable multimap from ObjectIdentifier to ConnectorPair. Each key maps to one pair,
 * or to a list once a second pair with that key arrives, and count tracks pairs rather than keys.
 * Constructors copy or build a fresh dictionary, and lookups return the first pair or all pairs.
 * With and Without copy the dictionary, change the copy and wrap it in a new instance, leaving the
 * original untouched.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class KeyedEntries : IReadOnlyCollection<ConnectorPair>, IEnumerable<ConnectorPair>, IEnumerable
{
	/// <summary>
	/// Values are only ConnectorPair or List&lt;ConnectorPair&gt;. Any other value makes every
	/// reader throw InvalidOperationException.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Dictionary<ObjectIdentifier, object> entries;

	/// <summary>
	/// This is the total of pairs across keys: key A holding two pairs and key B holding one gives
	/// 3.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int count;

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public KeyedEntries(IDictionary<ObjectIdentifier, object> source)
	{
		// Copying means later changes to the caller's dictionary or its lists do not reach this
		// instance.
		entries = CopyEntries(source, out count);
	}

	public KeyedEntries(Asn1Vector source)
	{
		entries = BuildEntries(source, out count);
	}

	public KeyedEntries(IReadOnlyCollection<ConnectorPair> source)
	{
		entries = BuildEntries(source, out count);
	}

	public KeyedEntries(Chain source)
	{
		entries = BuildEntries(source, out count);
	}

	/// <summary>
	/// Opens the wrapper, converts the result with Chain.bboa and builds from that chain.
	/// </summary>
	public KeyedEntries(ValueWrapper3 source)
		: this(Chain.bboa(source.Open()))
	{
	}

	/// <summary>
	/// Takes ownership of an already built dictionary and count without copying; only With and
	/// Without use it.
	/// </summary>
	private KeyedEntries(Dictionary<ObjectIdentifier, object> entries, int count)
	{
		this.entries = entries;
		this.count = count;
	}

	[IndexerName("Item")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public ConnectorPair this[ObjectIdentifier key]
	{
		get
		{
			ConnectorPair pair = default(ConnectorPair);
			if (!TryGetFirst(key, out pair))
			{
				// A missing key gives null rather than an exception.
				return null;
			}
			return pair;
		}
	}

	public int Count => count;

	public IEnumerator<ConnectorPair> GetEnumerator()
	{
		return EnumerateEntries(entries).GetEnumerator();
	}

	public Asn1Vector GetValues(ObjectIdentifier key)
	{
		if (!entries.TryGetValue(key, out var value))
		{
			// A missing key yields an empty vector.
			return new Asn1Vector(0);
		}
		if (value is List<ConnectorPair> list)
		{
			return Asn1Vector.aguv(list);
		}
		if (value is ConnectorPair pair)
		{
			return Asn1Vector.aguw(pair);
		}
		throw new System.InvalidOperationException();
	}

	public bool ContainsKey(ObjectIdentifier key)
	{
		return entries.ContainsKey(key);
	}

	public IDictionary<ObjectIdentifier, object> ToDictionary()
	{
		return CopyEntries(entries, out var total);
	}

	public Asn1Vector ToValueSet()
	{
		return Asn1Vector.aguv(this);
	}

	public ValueWrapper3 ToLookup()
	{
		return new ValueWrapper3(this);
	}

	public KeyedEntries With(ConnectorPair[] pairs)
	{
		// Null or empty input returns this same instance. Otherwise pairs join existing keys in
		// order, so A→p1 plus [A p2, B p3] gives A→[p1, p2], B→p3 and count 3.
		if (pairs == null || pairs.Length < 1)
		{
			return this;
		}
		Dictionary<ObjectIdentifier, object> dictionary = CopyEntries(entries, out var total);
		foreach (ConnectorPair pair in pairs)
		{
			AddEntry(dictionary, pair);
		}
		total += pairs.Length;
		return new KeyedEntries(dictionary, total);
	}

	public KeyedEntries With(ObjectIdentifier key, WritableContent content)
	{
		return With(new ConnectorPair[1]
		{
			new ConnectorPair(key, new ElementGroup(content))
		});
	}

	public KeyedEntries Without(ObjectIdentifier key)
	{
		// The number of pairs under the key is taken before copying so the new total stays right:
		// 5 pairs with 2 under the key leaves 3.
		int removed = CountEntries(entries, key);
		if (removed < 1)
		{
			return this;
		}
		int total;
		Dictionary<ObjectIdentifier, object> dictionary = CopyEntries(entries, out total);
		if (!dictionary.Remove(key))
		{
			throw new System.InvalidOperationException();
		}
		int remaining = total - removed;
		return new KeyedEntries(dictionary, remaining);
	}

	public bool TryGetFirst(ObjectIdentifier key, out ConnectorPair pair)
	{
		if (!entries.TryGetValue(key, out var value))
		{
			pair = null;
			return false;
		}
		if (value is ConnectorPair single)
		{
			pair = single;
			return true;
		}
		if (value is List<ConnectorPair> list)
		{
			// A list holds pairs in the order they were added, so the earliest one is returned.
			pair = list[0];
			return true;
		}
		throw new System.InvalidOperationException();
	}

	private static void AddEntry(Dictionary<ObjectIdentifier, object> dictionary, ConnectorPair pair)
	{
		ObjectIdentifier key = pair.GetFirst();
		if (!dictionary.TryGetValue(key, out var value))
		{
			dictionary.Add(key, pair);
		}
		else if (value is List<ConnectorPair> list)
		{
			list.Add(pair);
		}
		else if (value is ConnectorPair existing)
		{
			// A second pair turns the single value into a two-item list, keeping the older pair
			// first.
			dictionary[key] = new List<ConnectorPair> { existing, pair };
		}
		else
		{
			throw new System.InvalidOperationException();
		}
	}

	private static Dictionary<ObjectIdentifier, object> CopyEntries(IDictionary<ObjectIdentifier, object> source, out int total)
	{
		Dictionary<ObjectIdentifier, object> dictionary = new Dictionary<ObjectIdentifier, object>();
		total = 0;
		foreach (KeyValuePair<ObjectIdentifier, object> item in source)
		{
			if (item.Value is List<ConnectorPair> sourceList)
			{
				// Lists are copied so that With appending to the copy cannot change the source
				// instance.
				List<ConnectorPair> list = new List<ConnectorPair>(sourceList);
				dictionary.Add(item.Key, list);
				total += list.Count;
			}
			else if (item.Value is ConnectorPair pair)
			{
				dictionary.Add(item.Key, pair);
				total++;
			}
			else
			{
				throw new System.InvalidOperationException();
			}
		}
		return dictionary;
	}

	private static Dictionary<ObjectIdentifier, object> BuildEntries(IReadOnlyCollection<WritableContent> source, out int total)
	{
		// Every item becomes exactly one pair, so the total is simply the source count.
		total = source.Count;
		Dictionary<ObjectIdentifier, object> dictionary = new Dictionary<ObjectIdentifier, object>();
		foreach (WritableContent item in source)
		{
			AddEntry(dictionary, ConnectorPair.FromObject(item));
		}
		return dictionary;
	}

	private static int CountEntries(Dictionary<ObjectIdentifier, object> dictionary, ObjectIdentifier key)
	{
		if (!dictionary.TryGetValue(key, out var value))
		{
			return 0;
		}
		if (value is List<ConnectorPair> list)
		{
			return list.Count;
		}
		if (value is ConnectorPair)
		{
			return 1;
		}
		throw new System.InvalidOperationException();
	}

	private static IEnumerable<ConnectorPair> EnumerateEntries(Dictionary<ObjectIdentifier, object> dictionary)
	{
		// Key order follows the dictionary's own enumeration. Pairs under one key come out
		// together in insertion order.
		foreach (object value in dictionary.Values)
		{
			if (value is List<ConnectorPair> list)
			{
				foreach (ConnectorPair item in list)
				{
					yield return item;
				}
			}
			else
			{
				if (!(value is ConnectorPair pair))
				{
					throw new System.InvalidOperationException();
				}
				yield return pair;
			}
		}
	}
}
