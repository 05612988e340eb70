/*
 * Finds objects with the same content by hashing them and maps a later duplicate to the first
 * equal object seen. GetTarget deduplicates only streams and certain dictionaries. It first checks
 * resolved by GetDepth, then looks up a level-1 hash in firstLevel, and if fbat finds the contents
 * different it tries a level-2 hash in secondLevel. Each hash is SHA-512 hex over text that
 * AppendValue builds recursively, with dictionary keys sorted, one key skipped, and nesting
 * limited from a starting depth of 10.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal sealed class RuleDeduplicator : AnchorResolver
{
	private bool strict;

	private ResourceMap<string, IFlowNode> firstLevel = new ResourceMap<string, IFlowNode>();

	private ResourceMap<string, IFlowNode> secondLevel = new ResourceMap<string, IFlowNode>();

	/// <summary>
	/// Maps a node's GetDepth value to the node it was deduplicated to. GetResolved returns this
	/// map itself, not a copy.
	/// </summary>
	private ResourceMap<int, IFlowNode> resolved = new ResourceMap<int, IFlowNode>();

	private ResourceMap<int, string> hashCache = new ResourceMap<int, string>();

	public bool IsStrict()
	{
		return strict;
	}

	public void SetStrict(bool value)
	{
		strict = value;
	}

	protected override bool __n785cdde5bf6ed32515b1095f(INamedNodeCollection fontPreferences, string name)
	{
		// A name is accepted only when the base check passes and either strict mode is on or the
		// name differs from one fixed string.
		if (base.__n785cdde5bf6ed32515b1095f(fontPreferences, name))
		{
			return IsStrict() || name != StringTable5.Lookup(-845083830);
		}
		return false;
	}

	private static char ToHexDigit(byte nibble)
	{
		// Maps 0–9 to '0'–'9' and 10–15 to 'A'–'F'. For example, 11 gives 65 + 1, which is 'B'.
		return (char)((nibble > 9) ? ((ushort)(65 + nibble - 10)) : ((ushort)(48 + nibble)));
	}

	private string ComputeHash(byte[] bytes)
	{
		StringBuilder stringBuilder = new StringBuilder(bytes.Length);
		ComputeHash(bytes, stringBuilder);
		return stringBuilder.ToString();
	}

	private void ComputeHash(byte[] bytes, StringBuilder sb)
	{
		using SHA512 cryptoService = SHA512.Create();
		byte[] array = cryptoService.ComputeHash(bytes);
		byte[] array2 = array;
		foreach (byte b in array2)
		{
			// Each hash byte becomes two uppercase hex digits, high nibble first: 0x3C gives "3C".
			// SHA-512's 64 bytes therefore yield 128 characters.
			sb.Append(ToHexDigit((byte)(b >> 4)));
			sb.Append(ToHexDigit((byte)(b & 0xF)));
		}
	}

	private string HashStream(Appearance value, int depth, byte level)
	{
		byte[] private_key = null;
		// A MemoryStream is copied whole with ToArray. Any other stream is read with one Read call
		// for its full Length.
		if (value.__nb86fcbca087e7fd5a0207988().__nf9c9e0ced2fbbbde67b67bb2() is MemoryStream)
		{
			private_key = (value.__nb86fcbca087e7fd5a0207988().__nf9c9e0ced2fbbbde67b67bb2() as MemoryStream).ToArray();
		}
		else
		{
			int num = (int)value.__nb86fcbca087e7fd5a0207988().__nf9c9e0ced2fbbbde67b67bb2().Length;
			private_key = new byte[num];
			value.__nb86fcbca087e7fd5a0207988().__nf9c9e0ced2fbbbde67b67bb2().Read(private_key, 0, num);
		}
		StringBuilder stringBuilder = new StringBuilder();
		ComputeHash(private_key, stringBuilder);
		private_key = null;
		// The object holding the stream is disposed once its bytes are hashed.
		value.__nb86fcbca087e7fd5a0207988().Dispose();
		// Level 1 hashes only the stream bytes. Level 2 also appends the hash of the stream
		// object's own entries at one level less depth. Any other level throws.
		switch (level)
		{
		case 1:
			return stringBuilder.ToString();
		case 2:
			AppendDictionary(value, depth - 1, stringBuilder, level);
			return stringBuilder.ToString();
		default:
			throw new Exception(StringTable5.Lookup(-844453582) + level.ToString() + StringTable5.Lookup(-844757322));
		}
	}

	private string HashText(StringBuilder sb)
	{
		return ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
	}

	private void AppendDictionary(INamedNodeCollection table, int depth, StringBuilder sb, byte level)
	{
		// A depth of 0 or below adds nothing, which ends the recursion.
		if (depth <= 0)
		{
			return;
		}
		List<string> list = new List<string>(table.Keys());
		// Keys are sorted so the text does not depend on insertion order, and each key is wrapped
		// in spaces before its value.
		list.Sort();
		StringBuilder sb2 = new StringBuilder();
		foreach (string item in list)
		{
			if (item == StringTable5.Lookup(-844739806))
			{
				continue;
			}
			sb2.Append(' ');
			sb2.Append(item);
			sb2.Append(' ');
			PdfObject value = table[item];
			AppendValue(value, depth - 1, sb2, level);
		}
		// Only the 128-character hash of the collected text is appended, so each nested dictionary
		// or array adds a fixed length.
		sb.Append(HashText(sb2));
	}

	private void AppendArray(IItemList3 table, int depth, StringBuilder sb, byte level)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (PdfObject item in table)
		{
			stringBuilder.Append(' ');
			AppendValue(item, depth - 1, stringBuilder, level);
		}
		sb.Append(HashText(stringBuilder));
	}

	private void AppendValue(PdfObject value, int depth, StringBuilder sb, byte level)
	{
		// Nothing is added for null or when depth reaches 0. Dictionaries and arrays pass depth
		// minus one to their values, so nesting stops after the depth set by GetHash.
		if (value == null || depth == 0)
		{
			return;
		}
		if (value.__n2ac0737d8fb08834d040709b() != null)
		{
			sb.Append(HashStream(value.__n2ac0737d8fb08834d040709b(), depth, level));
		}
		else if (value.__n60ce7a6f460d0f6727ed136b() != null)
		{
			AppendDictionary(value.__n60ce7a6f460d0f6727ed136b(), depth, sb, level);
		}
		else if (value.__n11a3872c28fcfe6b207b95d2() != null)
		{
			AppendArray(value.__n11a3872c28fcfe6b207b95d2(), depth, sb, level);
		}
		else if (value.__n487f7410cdcd3a7db89440b4() != null)
		{
			sb.Append(value.__n487f7410cdcd3a7db89440b4().ToString());
		}
		else if (value.__n2bc0fb4f47299868cbbc5282() != null)
		{
			sb.Append(value.__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591());
		}
		else if (value.__n7cd3014c58b48086f2484ecf() != null)
		{
			double d = value.__n7cd3014c58b48086f2484ecf().__n220cf7316b5fc42a797334f4();
			sb.Append(d.ToString());
		}
		else
		{
			// A value of any other kind is written as a single space.
			sb.Append(' ');
		}
	}

	private string GetHash(IFlowNode layoutGroup, byte level)
	{
		// Level 1 results are cached per GetDepth() value.
		if (level == 1 && hashCache.ContainsKey(layoutGroup.GetDepth()))
		{
			return hashCache[layoutGroup.GetDepth()];
		}
		string result = null;
		StringBuilder stringBuilder = new StringBuilder();
		AppendValue(layoutGroup, 10, stringBuilder, level);
		result = stringBuilder.ToString();
		if (level == 1)
		{
			// Only level-1 hashes are stored; level-2 hashes are computed again on every call.
			hashCache[layoutGroup.GetDepth()] = result;
		}
		return result;
	}

	protected override IFlowNode GetTarget(IFlowNode groupHeader)
	{
		// Only streams take part, plus dictionaries that contain either of two keys or whose given
		// entry has a name value equal to one of two strings. Every other node is returned
		// unchanged.
		if (groupHeader.__n2ac0737d8fb08834d040709b() != null || (groupHeader.__n60ce7a6f460d0f6727ed136b() != null && (groupHeader.__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-844735422)) || groupHeader.__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-845082739)) || (groupHeader.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844737472)] != null && groupHeader.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844737472)].__n487f7410cdcd3a7db89440b4() != null && (groupHeader.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844737472)].__n487f7410cdcd3a7db89440b4().ToString() == StringTable5.Lookup(-844735422) || groupHeader.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844737472)].__n487f7410cdcd3a7db89440b4().ToString() == StringTable5.Lookup(-845038900))))))
		{
			IFlowNode cached = resolved[groupHeader.GetDepth()];
			if (cached != null)
			{
				return cached;
			}
			string text = GetHash(groupHeader, 1);
			IFlowNode first = firstLevel[text];
			if (first == null)
			{
				// The first node seen with a given level-1 hash becomes the one that later
				// duplicates map to, and it is returned unchanged.
				firstLevel[text] = groupHeader;
				return groupHeader;
			}
			// fbat compares the two dictionaries with a limit of 15. If they are equal and the
			// GetDepth values differ, the mapping is recorded; if they are equal with the same
			// GetDepth, the node itself is returned.
			if (ObjectCopier.fbat(groupHeader.__n60ce7a6f460d0f6727ed136b(), first.__n60ce7a6f460d0f6727ed136b(), 15, false))
			{
				if (first.GetDepth() != groupHeader.GetDepth())
				{
					resolved[groupHeader.GetDepth()] = first;
					return first;
				}
			}
			else
			{
				// The level-1 hashes match but fbat finds the dictionaries different, so the node
				// is checked again with the level-2 hash in a separate table.
				text = GetHash(groupHeader, 2);
				IFlowNode second = secondLevel[text];
				if (second == null)
				{
					secondLevel[text] = groupHeader;
					return groupHeader;
				}
				if (ObjectCopier.fbat(groupHeader.__n60ce7a6f460d0f6727ed136b(), second.__n60ce7a6f460d0f6727ed136b(), 15, false) && second.GetDepth() != groupHeader.GetDepth())
				{
					resolved[groupHeader.GetDepth()] = second;
					return second;
				}
			}
		}
		return groupHeader;
	}

	public void Visit(PdfObject value)
	{
		value = ResolveAnchor(value);
	}

	public ResourceMap<int, IFlowNode> GetResolved()
	{
		return resolved;
	}
}
