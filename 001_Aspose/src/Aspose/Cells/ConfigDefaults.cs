/*
 * Holds an ordered list of attribute entries, each an object identifier paired with a string
 * value, and converts between three forms: delimited text, ASN.1 collections and formatted
 * strings. Entries sit in three parallel lists, with a flag that joins an entry to the group
 * before it, so several entries can share one '+'-separated group. The text constructors split
 * fields, resolve key names through a lookup table and unescape values. Open later encodes each
 * group as a set of OID/value pairs and caches the result. Format and AppendEscaped turn the
 * entries back into escaped text, and the two Equals methods compare entries through ValuesEqual,
 * which also accepts values that differ only in case or spacing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Aspose.Cells
{
	internal sealed class ConfigDefaults : WritableContent, IAsn1Choice
	{
		public static readonly ObjectIdentifier KnownAttribute01;

		public static readonly ObjectIdentifier KnownAttribute02;

		public static readonly ObjectIdentifier KnownAttribute03;

		public static readonly ObjectIdentifier KnownAttribute04;

		public static readonly ObjectIdentifier KnownAttribute05;

		public static readonly ObjectIdentifier KnownAttribute06;

		public static readonly ObjectIdentifier KnownAttribute07;

		public static readonly ObjectIdentifier KnownAttribute08;

		public static readonly ObjectIdentifier KnownAttribute09;

		public static readonly ObjectIdentifier KnownAttribute10;

		public static readonly ObjectIdentifier KnownAttribute11;

		public static readonly ObjectIdentifier KnownAttribute12;

		public static readonly ObjectIdentifier KnownAttribute13;

		public static readonly ObjectIdentifier KnownAttribute14;

		public static readonly ObjectIdentifier KnownAttribute15;

		public static readonly ObjectIdentifier KnownAttribute16;

		public static readonly ObjectIdentifier KnownAttribute17;

		public static readonly ObjectIdentifier KnownAttribute18;

		public static readonly ObjectIdentifier KnownAttribute19;

		public static readonly ObjectIdentifier KnownAttribute20;

		public static readonly ObjectIdentifier KnownAttribute21;

		public static readonly ObjectIdentifier KnownAttribute22;

		public static readonly ObjectIdentifier KnownAttribute23;

		public static readonly ObjectIdentifier KnownAttribute24;

		public static readonly ObjectIdentifier KnownAttribute25;

		public static readonly ObjectIdentifier KnownAttribute26;

		public static readonly ObjectIdentifier KnownAttribute27;

		public static readonly ObjectIdentifier KnownAttribute28;

		public static readonly ObjectIdentifier KnownAttribute29;

		public static readonly ObjectIdentifier KnownAttribute30;

		public static readonly ObjectIdentifier KnownAttribute31;

		public static readonly ObjectIdentifier KnownAttribute32;

		public static readonly ObjectIdentifier KnownAttribute33;

		public static readonly ObjectIdentifier KnownAttribute34;

		public static readonly ObjectIdentifier KnownAttribute35;

		public static readonly ObjectIdentifier KnownAttribute36;

		public static readonly ObjectIdentifier KnownAttribute37;

		public static readonly ObjectIdentifier KnownAttribute38;

		public static readonly ObjectIdentifier KnownAttribute39;

		public static readonly ObjectIdentifier KnownAttribute40;

		/// <summary>
		/// Shared flag stored as 0 or 1 in a long so Interlocked can read and swap it atomically.
		/// It sets the default reverse flag for the text-only constructors and for ToString.
		/// </summary>
		private static long strictParsing;

		private static readonly IDictionary<ObjectIdentifier, string> displayNameSource;

		/// <summary>
		/// Name table that ToString passes to Format; any OID missing from it is written as its
		/// dotted identifier instead.
		/// </summary>
		public static readonly IDictionary<ObjectIdentifier, string> DisplayNames;

		private static readonly IDictionary<ObjectIdentifier, string> shortNameSource;

		public static readonly IDictionary<ObjectIdentifier, string> ShortNames;

		private static readonly IDictionary<ObjectIdentifier, string> longNameSource;

		public static readonly IDictionary<ObjectIdentifier, string> LongNames;

		private static readonly IDictionary<string, ObjectIdentifier> keyNameSource;

		/// <summary>
		/// Default name-to-OID table used by the text constructors that take no lookup. ResolveKey
		/// checks it only after a dotted-identifier parse fails.
		/// </summary>
		public static readonly IDictionary<string, ObjectIdentifier> KeysByName;

		/// <summary>
		/// keys, values and added are parallel lists, so index i in each describes one entry.
		/// added[i] true means the entry joins the previous entry's group instead of starting a new
		/// group.
		/// </summary>
		private readonly List<ObjectIdentifier> keys = new List<ObjectIdentifier>();

		private readonly TokenParser3 parser;

		private readonly List<string> values = new List<string>();

		private readonly List<bool> added = new List<bool>();

		/// <summary>
		/// Cached encoding. The collection constructor sets it directly; otherwise the first Open
		/// call builds it and later calls reuse it.
		/// </summary>
		private Asn1Collection encoded;

		protected ConfigDefaults()
		{
		}

		/// <summary>
		/// Rebuilds the entries from an encoded collection and keeps that collection as the cached
		/// encoding, so Open returns it unchanged.
		/// </summary>
		protected ConfigDefaults(Asn1Collection sequence)
		{
			if (sequence == null)
			{
				throw new ArgumentNullException(StringTable.Get(-301737134));
			}
			encoded = sequence;
			foreach (WritableContent item in sequence)
			{
				Chain set = Chain.FromObject(item);
				for (int i = 0; i < set.Count; i++)
				{
					ComponentPair2 pair = ComponentPair2.FromObject(set[i]);
					ObjectIdentifier key = pair.GetLeft();
					WritableContent val = pair.GetRight();
					keys.Add(ObjectIdentifier.GetInstance(key));
					// A value whose object has a readable name is kept as that name. Anything
					// else, including octet strings, is stored as a table-defined prefix followed
					// by the hex of its encoding, which Canonicalize can decode again later.
					if (val is INameProvider nameProvider && !(val is DerOctetString))
					{
						string text = nameProvider.Name();
						if (text.Length > 0 && text[0] == '#')
						{
							text = StringTable.Get(-301423976) + text;
						}
						values.Add(text);
					}
					else
					{
						values.Add(StringTable.Get(-301351107) + ByteEncoder.EncodeHex(val.ToBytesOf(StringTable.Get(-301979465))));
					}
					// Within each set the first pair starts a group and every later pair is
					// flagged as joined to it.
					added.Add(i != 0);
				}
			}
		}

		public ConfigDefaults(IList<ObjectIdentifier> ordering, IDictionary<ObjectIdentifier, string> attributes)
			: this(ordering, attributes, (TokenParser3)(object)new TokenParser())
		{
		}

		/// <summary>
		/// Each OID in ordering must have a value in attributes, otherwise ArgumentException is
		/// thrown. Entries are stored in ordering's order, and each one starts its own group.
		/// </summary>
		public ConfigDefaults(IList<ObjectIdentifier> ordering, IDictionary<ObjectIdentifier, string> attributes, TokenParser3 converter)
		{
			parser = converter;
			foreach (ObjectIdentifier item in ordering)
			{
				if (!attributes.TryGetValue(item, out var value))
				{
					throw new ArgumentException(StringTable.Get(-301737137) + item?.ToString() + StringTable.Get(-301737821));
				}
				// The converter's result is discarded here, so any exception it raises surfaces
				// during construction rather than in Open, which calls it again to build the
				// encoding.
				converter.ParseText(item, value);
				keys.Add(item);
				values.Add(value);
				added.Add(false);
			}
		}

		public ConfigDefaults(IList<ObjectIdentifier> oids, IList<string> valueList)
			: this(oids, valueList, (TokenParser3)(object)new TokenParser())
		{
		}

		/// <summary>
		/// Pairs oids[i] with valueList[i]. Unequal list lengths throw before any entry is added,
		/// and every entry starts its own group.
		/// </summary>
		public ConfigDefaults(IList<ObjectIdentifier> oids, IList<string> valueList, TokenParser3 converter)
		{
			parser = converter;
			if (oids.Count != valueList.Count)
			{
				throw new ArgumentException(StringTable.Get(-301737851));
			}
			for (int i = 0; i < oids.Count; i++)
			{
				converter.ParseText(oids[i], valueList[i]);
				keys.Add(oids[i]);
				values.Add(valueList[i]);
				added.Add(false);
			}
		}

		public ConfigDefaults(string text)
			: this(IsStrictParsing(), KeysByName, text)
		{
		}

		public ConfigDefaults(string text, TokenParser3 converter)
			: this(IsStrictParsing(), KeysByName, text, converter)
		{
		}

		public ConfigDefaults(bool reverse, string text)
			: this(reverse, KeysByName, text)
		{
		}

		public ConfigDefaults(bool reverse, string text, TokenParser3 converter)
			: this(reverse, KeysByName, text, converter)
		{
		}

		public ConfigDefaults(bool reverse, IDictionary<string, ObjectIdentifier> lookup, string text)
			: this(reverse, lookup, text, (TokenParser3)(object)new TokenParser())
		{
		}

		/// <summary>
		/// Each top-level field becomes one group. The field is split again on '+': its first part
		/// starts the group and the rest are flagged as joined. For example, fields A=1+B=2 and C=3
		/// give A (new), B (joined) and C (new).
		/// </summary>
		public ConfigDefaults(bool reverse, IDictionary<string, ObjectIdentifier> lookup, string text, TokenParser3 converter)
		{
			parser = converter;
			DelimitedReader reader = new DelimitedReader(text);
			while (reader.HasMore())
			{
				DelimitedReader parts = new DelimitedReader(NextToken(reader), '+');
				AddComponent(lookup, NextToken(parts), false, converter);
				while (parts.HasMore())
				{
					AddComponent(lookup, NextToken(parts), true, converter);
				}
			}
			if (!reverse)
			{
				return;
			}
			// Reverses the order of the groups while keeping the members of each group in their
			// original order.
			List<ObjectIdentifier> reversedKeys = new List<ObjectIdentifier>();
			List<string> reversedValues = new List<string>();
			List<bool> reversedAdded = new List<bool>();
			int position = 1;
			for (int j = 0; j < keys.Count; j++)
			{
				// An entry that starts a group clears position to 0, so it is inserted at the
				// front. A joined entry keeps the running position and lands right after its
				// group's head. For groups [A], [B+C], [D]: A gives [A], B gives [B,A], C at 1
				// gives [B,C,A], D gives [D,B,C,A].
				position &= (added[j] ? (-1) : 0);
				reversedKeys.Insert(position, keys[j]);
				reversedValues.Insert(position, values[j]);
				reversedAdded.Insert(position, added[j]);
				position++;
			}
			keys = reversedKeys;
			values = reversedValues;
			added = reversedAdded;
		}

		public static bool IsStrictParsing()
		{
			return Convert.ToBoolean(Interlocked.Read(ref strictParsing));
		}

		public static void SetStrictParsing(bool value)
		{
			Interlocked.Exchange(ref strictParsing, Convert.ToInt64(value));
		}

		/// <summary>
		/// Returns the same instance when source already is one (no copy is made). Otherwise it
		/// wraps the collection FromItem produces, or returns null when FromItem yields none.
		/// </summary>
		public static ConfigDefaults FromSource(WritableContent source)
		{
			if (source == null)
			{
				throw new ArgumentNullException(StringTable.Get(-301737769));
			}
			if (source is ConfigDefaults result)
			{
				return result;
			}
			Asn1Collection sequence = Asn1Collection.FromItem(source);
			if (sequence != null)
			{
				return new ConfigDefaults(sequence);
			}
			return null;
		}

		/// <summary>
		/// Returns a copy, so changes made by the caller do not reach the internal list.
		/// </summary>
		public IList<ObjectIdentifier> GetKeys()
		{
			return new List<ObjectIdentifier>(keys);
		}

		public IList<string> GetValues()
		{
			return GetValuesFor(null);
		}

		/// <summary>
		/// A null oid matches every entry, which is how GetValues returns all values in stored
		/// order. A value that starts with a table-defined prefix has its first character removed
		/// before it is returned.
		/// </summary>
		public IList<string> GetValuesFor(ObjectIdentifier oid)
		{
			List<string> list = new List<string>();
			for (int i = 0; i != values.Count; i++)
			{
				if (oid == null || oid.IsSameAs(keys[i]))
				{
					string text = values[i];
					if (text.StartsWith(StringTable.Get(-301421821)))
					{
						text = text.Substring(1);
					}
					list.Add(text);
				}
			}
			return list;
		}

		/// <summary>
		/// Once an encoding is cached, emptiness is judged from the encoding's item count rather
		/// than from the parsed entries.
		/// </summary>
		public bool IsEmpty()
		{
			if (encoded == null)
			{
				return keys.Count < 1;
			}
			return encoded.Count < 1;
		}

		public override BinaryObject Open()
		{
			if (encoded == null)
			{
				if (keys.Count < 1)
				{
					encoded = DerSequence.Empty;
				}
				else
				{
					Asn1Vector current = new Asn1Vector();
					Asn1Vector all = new Asn1Vector();
					for (int i = 0; i < keys.Count; i++)
					{
						// A new set begins at each entry not flagged as joined, so the set
						// boundaries match the '+' groups that Format writes.
						if (i != 0 && !added[i])
						{
							all.Add(ElementGroup.FromList(current));
							current = new Asn1Vector();
						}
						ObjectIdentifier oid = keys[i];
						// The converter turns each string value into the encoded object for its
						// OID. Each pair then becomes a two-item sequence.
						BinaryObject item = parser.ParseText(oid, values[i]);
						current.Add(DerSequence.FromPair(oid, item));
					}
					all.Add(ElementGroup.FromList(current));
					encoded = DerSequence.FromReadOnlyItems(all);
				}
			}
			return encoded;
		}

		/// <summary>
		/// inOrder false hands off to EqualsUnordered. Otherwise both sides need the same count
		/// and, at each index, the same OID and a value ValuesEqual accepts. The group flags are
		/// not compared.
		/// </summary>
		public bool EqualsOrdered(ConfigDefaults other, bool inOrder)
		{
			if (!inOrder)
			{
				return EqualsUnordered(other);
			}
			if (other == null)
			{
				return false;
			}
			if (other == this)
			{
				return true;
			}
			int count = keys.Count;
			if (count != other.keys.Count)
			{
				return false;
			}
			for (int i = 0; i < count; i++)
			{
				ObjectIdentifier oid = keys[i];
				ObjectIdentifier otherOid = other.keys[i];
				if (!oid.IsSameAs(otherOid))
				{
					return false;
				}
				string value = values[i];
				string otherValue = other.values[i];
				if (!ValuesEqual(value, otherValue))
				{
					return false;
				}
			}
			return true;
		}

		public bool EqualsUnordered(ConfigDefaults other)
		{
			if (other == null)
			{
				return false;
			}
			if (other == this)
			{
				return true;
			}
			int count = keys.Count;
			if (count != other.keys.Count)
			{
				return false;
			}
			if (count == 0)
			{
				return true;
			}
			// matched marks the entries of other that are already paired, so each can satisfy only
			// one entry of this. Because the counts are equal, finishing the pass means every
			// entry has its own partner.
			bool[] matched = new bool[count];
			int start;
			int end;
			int step;
			// When the first OIDs agree the scan runs forward, otherwise it runs backward from the
			// last entry. Only the order in which entries of this are tried changes.
			if (keys[0].IsSameAs(other.keys[0]))
			{
				start = 0;
				end = count;
				step = 1;
			}
			else
			{
				start = count - 1;
				end = -1;
				step = -1;
			}
			int index = start;
			while (index != end)
			{
				bool found;
				ObjectIdentifier oid = keys[index];
				string value = values[index];
				found = false;
				for (int i = 0; i < count; i++)
				{
					if (!matched[i] && oid.IsSameAs(other.keys[i]) && ValuesEqual(value, other.values[i]))
					{
						matched[i] = true;
						found = true;
						break;
					}
				}
				if (!found)
				{
					return false;
				}
				index += step;
			}
			return true;
		}

		/// <summary>
		/// Rebuilds the groups from the added flags, optionally reverses the group order, and joins
		/// the groups with ','. For entries A, B (joined) and C the result is "A=..+B=..,C=..", or
		/// "C=..,A=..+B=.." when reversed.
		/// </summary>
		public string Format(bool reverse, IDictionary<ObjectIdentifier, string> names)
		{
			List<StringBuilder> groups = new List<StringBuilder>();
			StringBuilder current = null;
			int i;
			for (i = 0; i < keys.Count; i++)
			{
				if (added[i])
				{
					current.Append('+');
					AppendPair(current, keys[i], values[i], names);
				}
				else
				{
					current = new StringBuilder();
					AppendPair(current, keys[i], values[i], names);
					groups.Add(current);
				}
			}
			if (reverse)
			{
				groups.Reverse();
			}
			StringBuilder result = new StringBuilder();
			if (groups.Count > 0)
			{
				result.Append(groups[0]);
				for (int j = 1; j < groups.Count; j++)
				{
					result.Append(',');
					result.Append(groups[j]);
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Uses the shared strict flag as the reverse flag, the same default the text-only
		/// constructors use.
		/// </summary>
		public override string ToString()
		{
			return Format(IsStrictParsing(), DisplayNames);
		}

		/// <summary>
		/// Splits one group member at its '=' delimiter: the first field is the key, and the
		/// reader's remainder is the value. A missing key or '=' throws ArgumentException. The
		/// value is unescaped and passed to the converter before all three lists get the entry.
		/// </summary>
		private void AddComponent(IDictionary<string, ObjectIdentifier> lookup, string token, bool isAdded, TokenParser3 converter)
		{
			DelimitedReader reader = new DelimitedReader(token, '=');
			string text = reader.NextField();
			if (text == null || !reader.HasMore())
			{
				throw new ArgumentException(StringTable.Get(-301737780));
			}
			string value = ReadValue(reader);
			// Only the key is trimmed. The value keeps its spaces, apart from what unescaping
			// changes.
			ObjectIdentifier oid = ResolveKey(text.Trim(), lookup);
			string unescaped = ValueEscaper.Unescape(value);
			converter.ParseText(oid, unescaped);
			keys.Add(oid);
			values.Add(unescaped);
			added.Add(isAdded);
		}

		private static string ReadValue(DelimitedReader reader)
		{
			return reader.Remainder();
		}

		/// <summary>
		/// Writes the name from names when the table has one, otherwise the dotted id, then '=' and
		/// the escaped value.
		/// </summary>
		private static void AppendPair(StringBuilder builder, ObjectIdentifier oid, string value, IDictionary<ObjectIdentifier, string> names)
		{
			if (names.TryGetValue(oid, out var name))
			{
				builder.Append(name);
			}
			else
			{
				builder.Append(oid.GetId());
			}
			builder.Append('=');
			AppendEscaped(builder, value);
		}

		/// <summary>
		/// Backslash-escapes the characters listed in the switch, plus leading and trailing spaces.
		/// For "  a b " start is 2 and end is 4, so the spaces at 0, 1 and 5 are escaped and the
		/// inner one is not. An all-space value gets end -1, so every space is escaped.
		/// </summary>
		private static void AppendEscaped(StringBuilder builder, string value)
		{
			int length = value.Length;
			// A value starting with backslash and '#' has those two characters written as a
			// table-defined prefix, and its leading spaces are left unescaped.
			bool hexEncoded = length >= 2 && value[0] == '\\' && value[1] == '#';
			int start = 0;
			while (start < length && value[start] == ' ')
			{
				start++;
			}
			int end;
			if (start < length)
			{
				end = length;
				do
				{
					end--;
				}
				while (value[end] == ' ');
			}
			else
			{
				end = -1;
			}
			int index = 0;
			if (hexEncoded)
			{
				builder.Append(StringTable.Get(-301421821));
				index = 2;
			}
			while (index < length)
			{
				char ch = value[index];
				bool escape;
				switch (ch)
				{
				case '"':
				case '+':
				case ',':
				case ';':
				case '<':
				case '=':
				case '>':
				case '\\':
					escape = true;
					break;
				case ' ':
					// By precedence this reads (!hexEncoded && index < start) || index > end, so
					// trailing spaces are escaped in the hex case too.
					escape = !hexEncoded && index < start || index > end;
					break;
				default:
					escape = false;
					break;
				}
				if (escape)
				{
					builder.Append('\\');
				}
				builder.Append(ch);
				index++;
			}
		}

		/// <summary>
		/// Lowercases and trims the value. A value starting with the hex prefix is decoded, and if
		/// the decoded object has a name, that name (lowercased and trimmed) replaces the text, so
		/// a hex form can match its text form.
		/// </summary>
		private static string Canonicalize(string value)
		{
			string text = value.ToLowerInvariant().Trim();
			if (text.StartsWith(StringTable.Get(-301351107)) && DecodeObject(text) is INameProvider nameProvider)
			{
				text = nameProvider.Name().ToLowerInvariant().Trim();
			}
			return text;
		}

		private static BinaryObject DecodeObject(string value)
		{
			try
			{
				// Skips the first character and hex-decodes the rest. An IOException raised while
				// reading the bytes is rethrown as InvalidOperationException with the original as
				// inner exception.
				return BinaryObject.FromBytes(ByteEncoder.DecodeHexRange(value, 1, value.Length - 1));
			}
			catch (IOException inner)
			{
				throw new InvalidOperationException(StringTable.Get(-301729378), inner);
			}
		}

		/// <summary>
		/// A name that starts with the table-defined prefix (compared ignoring case) loses its
		/// first four characters and the rest is parsed as an OID. Otherwise a dotted-identifier
		/// parse is tried before the lookup, and a name neither resolves throws ArgumentException.
		/// </summary>
		private static ObjectIdentifier ResolveKey(string name, IDictionary<string, ObjectIdentifier> lookup)
		{
			if (name.StartsWith(StringTable.Get(-301737947), StringComparison.OrdinalIgnoreCase))
			{
				return new ObjectIdentifier(name.Substring(4));
			}
			if (ObjectIdentifier.TryParse(name, out var result) || lookup.TryGetValue(name, out result))
			{
				return result;
			}
			throw new ArgumentException(StringTable.Get(-301737966) + name + StringTable.Get(-301737821));
		}

		/// <summary>
		/// Tries three levels in turn: exact text, then canonical form, then canonical form passed
		/// through StripSpaces. A match at any level counts as equal.
		/// </summary>
		private static bool ValuesEqual(string first, string second)
		{
			if (first != second)
			{
				string text = Canonicalize(first);
				string text2 = Canonicalize(second);
				if (text != text2)
				{
					text = StripSpaces(text);
					text2 = StripSpaces(text2);
					if (text != text2)
					{
						return false;
					}
				}
			}
			return true;
		}

		private static string NextToken(DelimitedReader reader)
		{
			// A missing field means empty or malformed input and is reported as ArgumentException.
			return reader.NextField() ?? throw new ArgumentException(StringTable.Get(-301737780));
		}

		/// <summary>
		/// Only values that contain the table-defined marker change. Characters 0 through index are
		/// copied and the character at index + 1 is skipped. After that, spaces are dropped until a
		/// non-space appears, and each later run of spaces shrinks to one.
		/// </summary>
		private static string StripSpaces(string value)
		{
			int index = StringHelpers.IndexOfText(value, StringTable.Get(-301394045));
			if (index < 0)
			{
				return value;
			}
			StringBuilder stringBuilder = new StringBuilder(value, 0, index + 1, value.Length - 1);
			bool lastKept = false;
			for (int i = index + 2; i < value.Length; i++)
			{
				char ch = value[i];
				bool notSpace = ch != ' ';
				if (lastKept || notSpace)
				{
					stringBuilder.Append(ch);
					lastKept = notSpace;
				}
			}
			return stringBuilder.ToString();
		}
	}
}
