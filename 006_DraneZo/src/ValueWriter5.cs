/*
 * Writes PdfValue trees through a ConverterBase and parses them back from an IStreamReader2.
 * WriteValue dispatches on the value kind. Arrays and dictionaries recurse through WriteArray and
 * WriteObject, whose End calls run in finally so the closing delimiter is written even if a nested
 * write throws. The parser recurses the same way and skips comments. Default shares one instance
 * bound to PdfObjectSerializer.Instance.
 */
using System.Collections.Generic;

internal sealed class ValueWriter5 : IValueVisitor
{
	internal ValueWriter5(ConverterBase serializer)
	{
		this.serializer = serializer;
	}

	public void WriteValue(IByteWriter writer, PdfValue value, DocumentContext context)
	{
		// A kind with no case here writes nothing. Integers are widened to long and doubles use
		// the same numeric writer overload.
		switch (value.Kind)
		{
		case ValueKind.dpyh:
		{
			PdfValue[] array = value.GetArray();
			this.WriteArray(writer, array, context);
			break;
		}
		case ValueKind.dpyi:
			this.serializer.WriteBoolean(writer, value.GetBool());
			break;
		case ValueKind.dpyk:
		{
			Dictionary<string, PdfValue> dictionary = value.GetDictionary();
			this.WriteObject(writer, dictionary, context);
			break;
		}
		case ValueKind.dpyl:
			this.serializer.__nee2e096edcc06db83ba630d2(writer, (long)value.GetInt());
			break;
		case ValueKind.dpym:
			this.serializer.WriteName(writer, value.GetString());
			break;
		case ValueKind.dpyg:
			this.serializer.WriteNull(writer);
			break;
		case ValueKind.dpyn:
			this.serializer.__nee2e096edcc06db83ba630d2(writer, value.GetDouble());
			break;
		case ValueKind.dpyo:
			this.WriteToken(writer, value.GetReference(), context);
			break;
		}
	}

	public void WriteArray(IByteWriter writer, PdfValue[] items, DocumentContext context)
	{
		try
		{
			this.serializer.BeginArray(writer);
			// A null array still writes the begin and end delimiters with nothing between them.
			if (items != null)
			{
				foreach (PdfValue item in items)
				{
					// Before each item, the serializer decides from the item's kind and two values
					// of the writer state whether a space must separate it from the previous
					// output.
					if (this.serializer.__ndfe4e2193f95a059d542aeab(ValueWriter5.GetObjectKind(item), writer.__nc5825a50a02961b3892fcc36().__n5137d3243b4f61af50570d15(), writer.__nc5825a50a02961b3892fcc36().__n9e9c3fa80d44282a6c271662()))
					{
						writer.__nc8fb41e595cffe61f801d7f9(' ');
					}
					this.WriteValue(writer, item, context);
				}
			}
		}
		finally
		{
			this.serializer.EndArray(writer);
		}
	}

	public void WriteBool(IByteWriter writer, bool value)
	{
		this.serializer.WriteBoolean(writer, value);
	}

	public void WriteObject(IByteWriter writer, Dictionary<string, PdfValue> entries, DocumentContext context)
	{
		try
		{
			this.serializer.BeginDictionary(writer);
			if (entries != null)
			{
				// Entries are written in the dictionary's enumeration order.
				foreach (string key in entries.Keys)
				{
					this.serializer.WriteName(writer, key);
					// Name is passed as the preceding kind because the key name was just written.
					bool needsSeparator = this.serializer.__ndfe4e2193f95a059d542aeab(ValueWriter5.GetObjectKind(entries[key]), PdfObjectKind.Name, writer.__nc5825a50a02961b3892fcc36().__n9e9c3fa80d44282a6c271662());
					if (needsSeparator)
					{
						writer.__nc8fb41e595cffe61f801d7f9(StringDecoder2.GetString(1580463403));
					}
					this.WriteValue(writer, entries[key], context);
				}
			}
		}
		finally
		{
			this.serializer.EndDictionary(writer);
		}
	}

	public void WriteInt(IByteWriter writer, int value)
	{
		this.serializer.__nee2e096edcc06db83ba630d2(writer, (long)value);
	}

	public void WriteString(IByteWriter writer, string value)
	{
		this.serializer.WriteName(writer, value);
	}

	public void WriteNull(IByteWriter writer)
	{
		this.serializer.WriteNull(writer);
	}

	public void WriteDouble(IByteWriter writer, double value)
	{
		this.serializer.__nee2e096edcc06db83ba630d2(writer, value);
	}

	public void WriteToken(IByteWriter writer, SignatureKey token, DocumentContext context)
	{
		// The context's security handler is passed only when NodeTraversal2.CheckDataRow accepts
		// the writer state; otherwise it is null.
		ISecurityHandler handler = NodeTraversal2.CheckDataRow(writer.__nc5825a50a02961b3892fcc36()) ? context.__n0d151ce79dd53b92d7d52d31() : null;
		this.serializer.WriteStringValue(writer, token.Name, token.IsEscaped, false, handler, token.StartIndex, token.EndIndex);
	}

	/// <summary>
	/// Returns null for an unrecognized token. A PDF null or a missing number returns a default
	/// PdfValue instead, so callers can tell the two apart. A comment is consumed and the loop
	/// reads the next token.
	/// </summary>
	public PdfValue? __na7b0f58a26544f0ffba678ee(IStreamReader2 reader)
	{
		while (true)
		{
			switch (reader.__n52ae97c830504115e0999001().__nc8c9162bb95fd3618f3daedc())
			{
			case PdfObjectKind.Boolean:
				return new PdfValue?(new PdfValue(this.serializer.ReadBoolean(reader)));
			case PdfObjectKind.Array:
			{
				List<PdfValue> list = new List<PdfValue>();
				try
				{
					this.serializer.ReadArrayStart(reader);
					reader.Reset();
					bool done = false;
					while (!done)
					{
						// A token of default kind is not parsed. Consuming one character when not
						// at ']' moves the reader forward, so the loop cannot stall.
						PdfObjectKind kind = reader.__n52ae97c830504115e0999001().__nc8c9162bb95fd3618f3daedc();
						if (kind != default(PdfObjectKind))
						{
							PdfValue? item = this.__na7b0f58a26544f0ffba678ee(reader);
							if (item.HasValue)
							{
								list.Add(item.Value);
							}
						}
						reader.Reset();
						done = reader.PeekChar() == ']';
						if (kind == default(PdfObjectKind) && !done)
						{
							reader.ReadChar();
						}
					}
					return new PdfValue?(new PdfValue(list.ToArray()));
				}
				finally
				{
					// Runs after success or failure, so the reader is always moved past the
					// array's end.
					this.serializer.SkipCharacter(reader);
				}
			}
			case PdfObjectKind.Dictionary:
			{
				try
				{
					Dictionary<string, PdfValue> dictionary = new Dictionary<string, PdfValue>();
					this.serializer.__n4a2f7602cccaefa9d96e2874(reader);
					while (reader.__n52ae97c830504115e0999001().__nc8c9162bb95fd3618f3daedc() != default(PdfObjectKind))
					{
						string key = this.serializer.ReadName(reader);
						reader.Reset();
						PdfValue? entry = this.__na7b0f58a26544f0ffba678ee(reader);
						// If a key repeats, the first entry is kept; entries that parse to null
						// are dropped.
						if (entry.HasValue && !dictionary.ContainsKey(key))
						{
							dictionary.Add(key, entry.Value);
						}
						reader.Reset();
					}
					return new PdfValue?(new PdfValue(dictionary));
				}
				finally
				{
					this.serializer.ReadDictionaryEnd(reader);
				}
			}
			case PdfObjectKind.Number:
			{
				double? number = this.serializer.ReadNumber(reader);
				if (number.HasValue)
				{
					// Whole numbers are stored as int and others as double, so 3.0 becomes int 3
					// and 2.5 stays 2.5.
					return new PdfValue?(CommonHelpers.IsNonInteger(number.Value) ? new PdfValue(number.Value) : new PdfValue((int)number.Value));
				}
				return new PdfValue?(default(PdfValue));
			}
			case PdfObjectKind.Null:
				this.serializer.ReadNull(reader);
				return new PdfValue?(default(PdfValue));
			case PdfObjectKind.String:
			{
				string raw = this.serializer.ReadRawToken(reader);
				string text = string.Empty;
				bool escaped = false;
				string remainder;
				// Only the unescaped text and the escape flag are kept, and the remainder is
				// discarded.
				this.serializer.UnescapePdfString(raw, ref text, out remainder, ref escaped);
				return new PdfValue?(new PdfValue(new SignatureKey(text, escaped, null, null, null)));
			}
			case PdfObjectKind.Name:
				return new PdfValue?(new PdfValue(this.serializer.ReadName(reader)));
			case PdfObjectKind.Comment:
				this.serializer.__neceb4f2b8661088f41b97ba8(reader);
				reader.Reset();
				break;
			default:
				return null;
			}
		}
	}

	/// <summary>
	/// Both integer and double kinds map to Number, and dpyo maps to String, matching how
	/// WriteToken writes it.
	/// </summary>
	private static PdfObjectKind GetObjectKind(PdfValue value)
	{
		switch (value.Kind)
		{
		case ValueKind.dpyh:
			return PdfObjectKind.Array;
		case ValueKind.dpyi:
			return PdfObjectKind.Boolean;
		case ValueKind.dpyk:
			return PdfObjectKind.Dictionary;
		case ValueKind.dpyl:
		case ValueKind.dpyn:
			return PdfObjectKind.Number;
		case ValueKind.dpym:
			return PdfObjectKind.Name;
		case ValueKind.dpyg:
			return PdfObjectKind.Null;
		case ValueKind.dpyo:
			return PdfObjectKind.String;
		default:
			return PdfObjectKind.None;
		}
	}

	private readonly ConverterBase serializer;

	internal static readonly IValueVisitor Default = new ValueWriter5(PdfObjectSerializer.Instance);
}
