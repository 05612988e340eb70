/*
 * Finds duplicate nodes during a traversal by hashing their content with SHA-512 and mapping each
 * duplicate to the first equal node seen. Deduplicate first filters nodes. GetHash then gives a
 * per-index hash, built by HashObject from attribute maps, lists and stream bytes to a bounded
 * depth. Nodes are bucketed by that hash, and a match is confirmed with NodeComparer before it is
 * recorded in resolvedNodes. The maps persist across calls, so earlier nodes become candidates for
 * later ones.
 */
using System;
using System.Collections.Generic;

internal sealed class SerializedNodeCache : NormalizerBase
{
	private bool enabled;

	/// <summary>
	/// Buckets of already seen nodes, keyed by content hash and then by node index.
	/// </summary>
	private LookupMap<string, Dictionary<int, IListNode>> nodesByHash = new LookupMap<string, Dictionary<int, IListNode>>();
	/// <summary>
	/// Maps a duplicate node's index to the earlier node it was found equal to.
	/// </summary>
	private LookupMap<int, IListNode> resolvedNodes = new LookupMap<int, IListNode>();
	/// <summary>
	/// Memoizes GetHash per node index, so each index is hashed at most once.
	/// </summary>
	private LookupMap<int, string> hashCache = new LookupMap<int, string>();
	public SerializedNodeCache()
	{
	}

	public bool IsEnabled() { return this.enabled; }

	public void SetEnabled(bool value)
	{
		this.enabled = value;
	}

	protected override bool Matches(IAttributeMap3 attributes, string name)
	{
		if (base.Matches(attributes, name))
		{
			// When disabled, one specific name is excluded even if the base class matches it.
			if (!this.IsEnabled())
			{
				return name != StringTable.Get(1487174449);
			}

			return true;
		}
		return false;
	}

	/// <summary>
	/// Maps 0..15 to uppercase hex; for example 11 gives 65 + 1 = 'B'.
	/// </summary>
	private static char ToHexDigit(byte value)
	{
		if (value <= 9)
		{
			return (char)(48 + value);
		}
		else
		{
			return (char)(65 + value - 10);
		}
	}

	/// <summary>
	/// The 64-byte SHA-512 digest becomes a 128-character uppercase hex string.
	/// </summary>
	private string ComputeHash(byte[] data)
	{
		System.Text.StringBuilder builder;
		byte[] hash;
		using (System.Security.Cryptography.SHA512 sha512 = System.Security.Cryptography.SHA512.Create())
			hash = sha512.ComputeHash(data);
		System.Text.StringBuilder created = new System.Text.StringBuilder();
		builder = created;
		foreach (byte item in hash)
		{
			// High nibble first, then low, so 0xA3 yields "A3".
			builder.Append(ToHexDigit((byte)(item >> 4)));
			builder.Append(ToHexDigit((byte)(item & (byte)15)));
		}

		return builder.ToString();
	}

	/// <summary>
	/// A MemoryStream is copied whole with ToArray; other streams are read up to their reported
	/// Length. The properties are disposed after hashing.
	/// </summary>
	private string HashStream(IPropertyCollection source)
	{
		byte[] buffer = null;
		if (source.GetProperties().GetStream() is System.IO.MemoryStream)
		{
			buffer = (source.GetProperties().GetStream() as System.IO.MemoryStream).ToArray();
		}
		else
		{
			int length = (int)source.GetProperties().GetStream().Length;
			buffer = new byte[length];
			source.GetProperties().GetStream().Read(buffer, 0, length);
		}

		string hash = ComputeHash(buffer);
		buffer = null;
		source.GetProperties().Dispose();
		return hash;
	}

	private string HashString(string text)
	{
		return ComputeHash(System.Text.Encoding.UTF8.GetBytes(text.ToCharArray()));
	}

	private string HashAttributes(IAttributeMap3 attributes, int depth)
	{
		System.Text.StringBuilder builder;
		string key = default(string);
		// Depth bounds recursion through nested dictionaries.
		if (depth <= 0)
		{
			return string.Empty;
		}

		// Keys are sorted so the hash does not depend on insertion order.
		List<string> keys = new List<string>(attributes.GetKeys());
		keys.Sort();
		System.Text.StringBuilder created = new System.Text.StringBuilder();
		builder = created;
		foreach (string current in keys)
		{
			key = current;
			if (key == StringTable.Get(1487063766))
			{
				continue;
			}

			// Each entry adds a separator, the key, a separator and the child's hash, one level
			// deeper.
			builder.Append(string.Concat(StringTable.Get(1487047634), key, StringTable.Get(1487047634), this.HashObject(attributes[key], depth - 1)));
		}

		return this.HashString(builder.ToString());
	}

	/// <summary>
	/// Element order matters here, unlike dictionary keys.
	/// </summary>
	private string HashList(INodeList3 list, int depth)
	{
		IPdfObject item = default(IPdfObject);
		string result = string.Empty;
		foreach (IPdfObject current in list)
		{
			item = current;
			result = result + StringTable.Get(1487047634) + this.HashObject(item, depth - 1);
		}

		return this.HashString(result);
	}

	/// <summary>
	/// The first non-null accessor decides the kind; a null node or exhausted depth hashes to an
	/// empty string.
	/// </summary>
	private string HashObject(IPdfObject node, int depth)
	{
		if (node == null || depth == 0)
		{
			return string.Empty;
		}

		if (node.GetArray() != null)
		{
			return this.HashStream(node.GetArray());
		}

		if (node.GetStreamData() != null)
		{
			return this.HashAttributes(node.GetStreamData(), depth);
		}

		if (node.GetNumber() != null)
		{
			return this.HashList(node.GetNumber(), depth);
		}

		// Reference-like and scalar values use their text directly, without hashing.
		if (node.GetReference() != null)
		{
			return node.GetReference().ToString();
		}

		if (node.GetDictionary() != null)
		{
			return node.GetDictionary().GetText();
		}

		if (node.GetValue() != null)
		{
			return node.GetValue().GetContent().ToString();
		}

		// Fallback for a node with none of the checked parts.
		return StringTable.Get(1487047634);
	}

	private string GetHash(IListNode node)
	{
		if (this.hashCache.ContainsKey(node.GetIndex()))
		{
			return this.hashCache[node.GetIndex()];
		}

		string hash = null;
		// Hashing starts with a depth budget of 10 levels.
		hash = this.HashObject(node, 10);
		this.hashCache[node.GetIndex()] = hash;
		return hash;
	}

	protected override IListNode Deduplicate(IListNode node)
	{
		IListNode candidate = default(IListNode);
		KeyValuePair<int, IListNode> entry = default(KeyValuePair<int, IListNode>);
		string hash;
		IListNode match;
		// Only nodes with array data, or with stream data holding one of the checked keys or
		// reference values, are deduplicated; others are returned unchanged.
		if (node.GetArray() != null || (node.GetStreamData() != null && (node.GetStreamData().Contains(StringTable.Get(1487068598)) || node.GetStreamData().Contains(StringTable.Get(1487175250)) || node.GetStreamData()[StringTable.Get(1487066504)] != null && node.GetStreamData()[StringTable.Get(1487066504)].GetReference() != null && (node.GetStreamData()[StringTable.Get(1487066504)].GetReference().ToString() == StringTable.Get(1487068598) || node.GetStreamData()[StringTable.Get(1487066504)].GetReference().ToString() == StringTable.Get(1487219172)))))
		{
			// A node already resolved returns its recorded match straight away.
			if (this.resolvedNodes[node.GetIndex()] != null)
			{
				return this.resolvedNodes[node.GetIndex()];
			}

			hash = this.GetHash(node);
			if (this.nodesByHash[hash] == null)
			{
				this.nodesByHash[hash] = new Dictionary<int, IListNode>();
			}

			// Seeing the same index again returns the node itself, not a match with itself.
			if (this.nodesByHash[hash].ContainsKey(node.GetIndex()))
			{
				return node;
			}

			foreach (KeyValuePair<int, IListNode> current in this.nodesByHash[hash])
			{
				entry = current;
				IListNode value = entry.Value;
				candidate = value;
				// Equal hashes are confirmed by a full comparison, so a collision does not merge
				// unequal nodes.
				if (NodeComparer.AreEqual(node.GetStreamData(), candidate.GetStreamData(), 15, false))
				{
					this.resolvedNodes[node.GetIndex()] = candidate;
					match = candidate;

					return match;
				}
			}

			// No equal candidate, so this node becomes a candidate for later ones.
			this.nodesByHash[hash].Add(node.GetIndex(), node);
		}

		return node;
	}

	public void Process(IPdfObject node)
	{
		IPdfObject result = this.Visit(node);
	}

	/// <summary>
	/// Maps each duplicate's index to the node kept in its place.
	/// </summary>
	public LookupMap<int, IListNode> GetResolvedNodes()
	{
		return this.resolvedNodes;
	}
}
