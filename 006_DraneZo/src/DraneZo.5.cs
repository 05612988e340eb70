/*
 * Implements a 32-bit linear congruential random generator, a stack operation that picks one of
 * two array values by a flag, and a text writer that stores keyed records. ObjectStreamWriter
 * builds each record key from a prefix and a running counter, remembers which keys and file
 * entries it has written, and writes their text to the output. When it wraps a Stream, it flushes
 * and records the stream position each time the combined count of stored objects and pending raw
 * sizes reaches a multiple of 4095, so GetOffsets can serve as a block index.
 */
#pragma warning disable

using System;
using System.IO;

/// <summary>
/// Keeps only 32 bits of state, and every access goes through syncRoot so that concurrent callers
/// never interleave state updates.
/// </summary>
internal sealed class LcgRandom : Random
{
	private long state;
	private object syncRoot = new object();
	public LcgRandom(int seed)
	{
		Seed(seed);
	}

	private static readonly long Mask = 0xffffffffL;

	/// <summary>
	/// The int seed is sign-extended to long before the XOR, and Mask then drops the high bits.
	/// GetSeed XORs the constant back, so it returns the original seed only until Next advances the
	/// state.
	/// </summary>
	public void Seed(int seed)
	{
		lock (syncRoot)
		{
			state = (seed ^ 0x5deece66dL) & Mask;
		}
	}

	public int GetSeed()
	{
		lock (syncRoot)
		{
			return (int)(state ^ 0x5deece66dL);
		}
	}

	/// <summary>
	/// Each call advances state = state * multiplier + 11 modulo 2^32 and returns its top `bits`
	/// bits. For example, bits = 16 shifts right by 16, giving a value in 0..65535.
	/// </summary>
	public override int Next(int bits)
	{
		lock (syncRoot)
		{
			state = (state * 0x5deece66dL + 0xbL) & Mask;
			return (int)((long)((ulong)state >> (32 - bits)));
		}
	}
}
[Serializable]
internal sealed class ReferenceBinder : ProviderRegistry
{
	private bool initialized = false;

	public ReferenceBinder()
	{
		bool needsInit = !(initialized);
		if (needsInit)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}

	/// <summary>
	/// Leaves initialized false and does not call InitializeAllowedTypes.
	/// </summary>
	public ReferenceBinder(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580569228);
	}

	/// <summary>
	/// Lists the expected operand types: one flag and two array nodes, matching the three values
	/// Process reads.
	/// </summary>
	private void InitializeAllowedTypes()
	{
		allowedTypes = new Type[]{typeof(SerializableFlag), typeof(ArrayNode), typeof(ArrayNode)};
	}

	/// <summary>
	/// Reads two array nodes and then the flag, clears the value stack, and pushes back only the
	/// second node when the flag is enabled, otherwise the first. It always returns false.
	/// </summary>
	public override bool Process(ExecutionContext context)
	{
		ArrayNode first = context.PeekAnb();
		ArrayNode second = context.PeekAnb();
		SerializableFlag condition = context.PeekTmr();
		context.GetValueStackView().Clear();
		bool isEnabled = condition.GetEnabled();
		if (isEnabled)
		{
			((ObjectArrayList)context.GetValueStackView()).Append(second);
		}
		else
		{
			((ObjectArrayList)context.GetValueStackView()).Append(first);
		}
		return false;
	}
}
internal sealed class ObjectStreamWriter : IDisposable
{
	private TextWriter writer;
	private System.IO.Stream stream;

	private TextHolder2 prefixSource;

	private int pendingSize;

	private int nextId = 1;

	/// <summary>
	/// Maps each written key to its item. Key uniqueness here is what lets Dictionary.Add reject a
	/// duplicate key.
	/// </summary>
	private readonly System.Collections.Generic.Dictionary<System.String, KeyedSettings> objects = new System.Collections.Generic.Dictionary<System.String, KeyedSettings>();
	/// <summary>
	/// Each entry pairs a lower-cased id with the bare file name, without its directory, which is
	/// the form HasFileEntry compares against.
	/// </summary>
	private readonly System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.String, System.String>> fileEntries = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.String, System.String>>();

	private System.Collections.Generic.List<System.Int32> offsets = new System.Collections.Generic.List<System.Int32>();
	public ObjectStreamWriter(TextWriter output, TextHolder2 prefix)
	{
		writer = output;
		prefixSource = prefix;
	}

	/// <summary>
	/// Only this constructor sets stream, so block offsets are tracked only for Stream output.
	/// </summary>
	public ObjectStreamWriter(System.IO.Stream output, TextHolder2 prefix) :
		 this(new StreamWriter(output), prefix)
	{
		stream = output;
		prefixSource = prefix;
	}

	/// <summary>
	/// Creates any missing directory, then creates or truncates the file. Other readers may still
	/// open it while it is being written.
	/// </summary>
	public ObjectStreamWriter(string path, TextHolder2 prefix)
	{
		ColorFormatting.EnsureDirectory(path);

		writer = new StreamWriter(new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read));
		prefixSource = prefix;
	}

	public System.Collections.Generic.List<System.Int32> GetOffsets()
	{
		return offsets;
	}

	/// <summary>
	/// Ids and file names are matched without regard to case, and only the file-name part of each
	/// path is compared. A null fileName yields a null name and never matches.
	/// </summary>
	public bool HasFileEntry(string id, string fileName)
	{
		var lowerId = id.ToLower();
		foreach (System.Collections.Generic.KeyValuePair<string, string> fileInfo in fileEntries)
		{
			if (!fileInfo.Key.Equals(lowerId, StringComparison.OrdinalIgnoreCase))
				continue;
			string name = System.IO.Path.GetFileName(fileName);
			string existingName = System.IO.Path.GetFileName(fileInfo.Value);
			if (name != null && name.Equals(existingName, StringComparison.OrdinalIgnoreCase))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Returns false and writes nothing when the pair is already known. Otherwise it records the
	/// pair and writes a header section with the id and the full fileName.
	/// </summary>
	public bool RegisterFile(string id, string fileName)
	{
		if (HasFileEntry(id, fileName))
		{
			return false;
		}
		fileEntries.Add(new System.Collections.Generic.KeyValuePair<System.String, System.String>(id.ToLower(), System.IO.Path.GetFileName(fileName)));
		var builder = new System.Text.StringBuilder(StringDecoder2.GetString(1580725744));
		builder.AppendLine();
		builder.AppendLine(string.Format(StringDecoder2.GetString(1580725661), id));
		builder.AppendLine(string.Format(StringDecoder2.GetString(1580725671), fileName));
		builder.AppendLine(StringDecoder2.GetString(1580711058));
		writer.Write(builder.ToString());
		return true;
	}

	public void AddFileEntry(string id, string fileName)
	{
		fileEntries.Add(new System.Collections.Generic.KeyValuePair<System.String, System.String>(id.ToLower(), System.IO.Path.GetFileName(fileName)));
	}

	/// <summary>
	/// Skipped entirely when all three values are empty. Each present field gets an opening or
	/// joining separator depending on whether text precedes it, and a closing separator depending
	/// on whether another field follows.
	/// </summary>
	public bool WriteFileSection(string id, string author, string date, string initials)
	{
		if (string.IsNullOrEmpty(author) && string.IsNullOrEmpty(date) && string.IsNullOrEmpty(initials))
			return false;

		var builder = new System.Text.StringBuilder(StringDecoder2.GetString(1580725744));
		builder.AppendLine();
		builder.AppendLine(string.Format(StringDecoder2.GetString(1580725661), id));
		var attributes = new System.Text.StringBuilder();
		if (!string.IsNullOrEmpty(author))
		{
			attributes.Append(StringDecoder2.GetString(1580725249));
			attributes.AppendFormat(StringDecoder2.GetString(1580725324), author);
			attributes.Append(!string.IsNullOrEmpty(date) || !string.IsNullOrEmpty(initials) ? StringDecoder2.GetString(1580725262) : StringDecoder2.GetString(1580725367));
		}
		if (!string.IsNullOrEmpty(date))
		{
			attributes.Append(0 == attributes.Length ? StringDecoder2.GetString(1580725249) : StringDecoder2.GetString(1580709212));
			attributes.AppendFormat(StringDecoder2.GetString(1580725269), date);
			attributes.Append(!string.IsNullOrEmpty(initials) ? StringDecoder2.GetString(1580725262) : StringDecoder2.GetString(1580725367));
		}
		if (!string.IsNullOrEmpty(initials))
		{
			attributes.Append(0 == attributes.Length ? StringDecoder2.GetString(1580725249) : StringDecoder2.GetString(1580709212));
			attributes.AppendFormat(StringDecoder2.GetString(1580725301), initials);
		}
		builder.Append(attributes.ToString());
		builder.AppendLine(StringDecoder2.GetString(1580711058));
		writer.Write(builder.ToString());
		return true;
	}

	/// <summary>
	/// Example: with 4000 stored objects, raw sizes adding up to 95 reach 4095, so the block is
	/// closed, its offset recorded and pendingSize reset to 0 before the text is written.
	/// </summary>
	public void WriteRaw(string text, int size)
	{
		pendingSize += size;

		if (IsAtBlockBoundary())
		{
			FinishBlockIfFull();
			pendingSize = 0;
		}
		writer.Write(text);
	}

	/// <summary>
	/// The boundary check runs before the record is written, so a recorded offset marks where the
	/// next record starts.
	/// </summary>
	public string StoreObject(KeyedSettings item)
	{
		var key = NextKey();
		objects.Add(key, item);
		FinishBlockIfFull();
		writer.Write(item.FormatReport(StringDecoder2.GetString(1580704052) + key));
		return key;
	}

	private bool IsAtBlockBoundary()
	{
		if (stream == null)
			return false;
		// Prevents an empty writer from counting as a boundary, since 0 % 4095 is 0.
		if (objects.Count + pendingSize <= 0)
			return false;
		return (objects.Count + pendingSize) % 4095 == 0;
	}

	public void FinishBlockIfFull()
	{
		if (IsAtBlockBoundary())
		{
			// Flushing first pushes the buffered text into the stream, so Position reflects every
			// byte written so far.
			FlushWriter();
			GetOffsets().Add((int)stream.Position);
		}
	}

	/// <summary>
	/// An existing key is neither overwritten nor written again, but the key is still returned.
	/// </summary>
	public string StoreObjectWithKey(KeyedSettings item, string key)
	{
		if (!objects.ContainsKey(key))
		{
			objects.Add(key, item);
			FinishBlockIfFull();
			writer.Write(item.FormatReport(StringDecoder2.GetString(1580704052) + key));
		}
		return key;
	}

	/// <summary>
	/// Unlike the other store methods, it writes the report under the bare key with no extra prefix
	/// text. A duplicate key throws from Dictionary.Add.
	/// </summary>
	public string StoreObjectByKey(string key, KeyedSettings item)
	{
		objects.Add(key, item);
		FinishBlockIfFull();
		writer.Write(item.FormatReport(key));
		return key;
	}

	public bool ContainsObject(KeyedSettings item)
	{
		return objects.ContainsValue(item);
	}

	public bool ContainsKey(string key)
	{
		return objects.ContainsKey(key);
	}

	/// <summary>
	/// Compares by IsSameContent rather than by Equals as ContainsObject does. It returns the first
	/// match in enumeration order, or null.
	/// </summary>
	public string FindKeyOf(KeyedSettings item)
	{
		string key = null;
		foreach (System.Collections.Generic.KeyValuePair<System.String, KeyedSettings> entry in objects)
		{
			if (!(entry.Value.IsSameContent(item)))
				continue;
			key = entry.Key;
			break;
		}
		return key;
	}

	/// <summary>
	/// Consumes a counter value, which starts at 1. Leading spaces and dots are trimmed from the
	/// prefix, as in GetPrefix.
	/// </summary>
	public string NextKey()
	{
		string key = prefixSource.GetValue().TrimStart(new char[]{' ', '.'})
			+ (nextId++).ToString(StringDecoder2.GetString(1580725459), ColorFormatting.GetCulture().NumberFormat);
		return key;
	}

	internal string GetPrefix()
	{
		return prefixSource.GetValue().TrimStart(new char[]{' ', '.'});
	}

	public void FlushWriter()
	{
		writer.Flush();
	}

	public void CloseWriter()
	{
		writer.Close();
	}

	/// <summary>
	/// Nulls writer after disposing it, so a second Dispose does nothing.
	/// </summary>
	protected void DisposeCore(bool disposing)
	{
		if (!(disposing))
		{
			return;
		}

		if (writer == null)
		{
			return;
		}
		writer.Dispose();
		writer = null;
	}


	public void Dispose()
	{
		DisposeCore(true);
		GC.SuppressFinalize(this);
	}
}
