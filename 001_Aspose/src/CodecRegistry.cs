/*
 * Maps names and object identifiers to LookupKey entries, and on each successful lookup creates a
 * new CipherTransform or RandomKeyTransform for the entry. The static constructor fills two tables
 * from LookupKey.ByName. One is a case-insensitive name table. The other maps identifiers to names
 * and holds only keys with a non-null scope. String lookups first try to parse the alias as an
 * identifier and otherwise use the name table. The resolved name is then looked up again in
 * LookupKey.ByName to build the transform. The Get methods throw EncodeException where the
 * matching TryGet methods return false.
 */
using System;
using System.Collections.Generic;

internal static class CodecRegistry
{
	static CodecRegistry()
	{
		// Each name maps to itself under case-insensitive keys, so a lookup in any casing returns
		// the spelling that was registered.
		CodecRegistry.names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		CodecRegistry.namesById = new Dictionary<ObjectIdentifier, string>();
		foreach (LookupKey key in LookupKey.ByName.Values)
		{
			CodecRegistry.Register(key.Name(), key.Scope());
		}
	}

	private static void Register(string name, ObjectIdentifier id)
	{
		if (name == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301602362));
		}
		// Dictionary.Add throws on a duplicate key. Two LookupKey names that differ only in case,
		// or two keys sharing one identifier, would make the type initializer fail.
		CodecRegistry.names.Add(name, name);
		if (id != null)
		{
			CodecRegistry.namesById.Add(id, name);
		}
	}

	/// <summary>
	/// The output buffer is sized from codec.Rounds(), not from length, and Process is told to
	/// write into all of it from index 0.
	/// </summary>
	internal static byte[] TransformBytes(IBlockTransform codec, byte[] input, int offset, int length)
	{
		if (codec == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301602509));
		}
		int size = codec.Rounds();
		byte[] output = new byte[size];
		codec.Process(input, offset, length, output, 0, output.Length);
		return output;
	}

	/// <summary>
	/// Both buffers are freshly allocated and zeroed, sized by Mode() and Rounds(). The returned
	/// pair holds whatever the transformer's Process leaves in them.
	/// </summary>
	internal static Tuple<byte[], byte[]> ExportParts(IBlockTransformer transform)
	{
		if (transform == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301602520));
		}
		int firstSize = transform.Mode();
		int secondSize = transform.Rounds();
		byte[] first = new byte[firstSize];
		byte[] second = new byte[secondSize];
		transform.Process(first, 0, first.Length, second, 0, second.Length);
		return Tuple.Create<byte[], byte[]>(first, second);
	}

	/// <summary>
	/// Each call returns a new instance. An identifier that does not resolve throws EncodeException
	/// instead of returning null.
	/// </summary>
	public static IBlockTransform GetCodec(ObjectIdentifier id)
	{
		IBlockTransform result;
		if (CodecRegistry.TryGetCodec(id, out result))
		{
			return result;
		}
		throw new EncodeException(StringTable.GetString(-301602523));
	}

	public static IBlockTransform GetCodec(string name)
	{
		IBlockTransform result;
		if (CodecRegistry.TryGetCodec(name, out result))
		{
			return result;
		}
		throw new EncodeException(StringTable.GetString(-301602553));
	}

	public static IBlockTransformer GetTransform(ObjectIdentifier id)
	{
		IBlockTransformer result;
		if (CodecRegistry.TryGetTransform(id, out result))
		{
			return result;
		}
		throw new EncodeException(StringTable.GetString(-301602523));
	}

	public static IBlockTransformer GetTransform(string name)
	{
		IBlockTransformer result;
		if (CodecRegistry.TryGetTransform(name, out result))
		{
			return result;
		}
		throw new EncodeException(StringTable.GetString(-301602553));
	}

	/// <summary>
	/// A null id throws. A known id whose name is missing from LookupKey.ByName still yields false
	/// with codec set to null.
	/// </summary>
	public static bool TryGetCodec(ObjectIdentifier id, out IBlockTransform codec)
	{
		if (id == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301602464));
		}
		string name;
		if (CodecRegistry.TryGetName(id, out name))
		{
			IBlockTransform created = CodecRegistry.CreateCodec(name);
			if (created != null)
			{
				codec = created;
				return true;
			}
		}
		codec = null;
		return false;
	}

	/// <summary>
	/// The alias may be identifier text accepted by ObjectIdentifier.TryParse or a registered name
	/// in any casing.
	/// </summary>
	public static bool TryGetCodec(string alias, out IBlockTransform codec)
	{
		if (alias == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301602467));
		}
		string name;
		if (CodecRegistry.TryGetName(alias, out name))
		{
			IBlockTransform created = CodecRegistry.CreateCodec(name);
			if (created != null)
			{
				codec = created;
				return true;
			}
		}
		codec = null;
		return false;
	}

	public static bool TryGetTransform(ObjectIdentifier id, out IBlockTransformer transform)
	{
		if (id == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301602486));
		}
		string name;
		if (CodecRegistry.TryGetName(id, out name))
		{
			IBlockTransformer created = CodecRegistry.CreateTransform(name);
			if (created != null)
			{
				transform = created;
				return true;
			}
		}
		transform = null;
		return false;
	}

	public static bool TryGetTransform(string alias, out IBlockTransformer transform)
	{
		if (alias == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301602489));
		}
		string name;
		if (CodecRegistry.TryGetName(alias, out name))
		{
			IBlockTransformer created = CodecRegistry.CreateTransform(name);
			if (created != null)
			{
				transform = created;
				return true;
			}
		}
		transform = null;
		return false;
	}

	/// <summary>
	/// Returns null when the name is absent from LookupKey.ByName; the TryGet callers turn that
	/// into false.
	/// </summary>
	private static IBlockTransform CreateCodec(string name)
	{
		LookupKey key;
		if (LookupKey.ByName.TryGetValue(name, out key))
		{
			return new CipherTransform(key);
		}
		return null;
	}

	private static IBlockTransformer CreateTransform(string name)
	{
		LookupKey key;
		if (LookupKey.ByName.TryGetValue(name, out key))
		{
			return new RandomKeyTransform(key);
		}
		return null;
	}

	private static bool TryGetName(ObjectIdentifier id, out string name)
	{
		return CodecRegistry.namesById.TryGetValue(id, out name);
	}

	/// <summary>
	/// Once alias parses as an identifier, only the identifier table is consulted. A parsable alias
	/// never falls back to the name table, even if the identifier is unregistered.
	/// </summary>
	private static bool TryGetName(string alias, out string name)
	{
		ObjectIdentifier id;
		if (ObjectIdentifier.TryParse(alias, out id))
		{
			return CodecRegistry.TryGetName(id, out name);
		}
		return CodecRegistry.names.TryGetValue(alias, out name);
	}

	/// <summary>
	/// Maps a case-insensitive name to its registered name. It is filled once by the static
	/// constructor and only read afterwards.
	/// </summary>
	private static readonly Dictionary<string, string> names;

	/// <summary>
	/// Maps an identifier to a registered name, holding only keys whose Scope() was non-null.
	/// </summary>
	private static readonly Dictionary<ObjectIdentifier, string> namesById;
}
