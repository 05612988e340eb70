[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Type)]
internal sealed partial class TagKind : System.IEquatable<TagKind>
{
	/// <summary>
	/// Cache of built kinds, keyed by lowercased name. Resolve fills it, and the implicit string
	/// conversion only reads it, so a name converts only after it has been resolved once.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, TagKind> instances;

	/// <summary>
	/// Per-key lazy constructors, created on the first GetFactories call. Each Lazy builds its kind
	/// once, so repeated Resolve calls for one key see the same object.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, System.Lazy<TagKind>> factories;

	/// <summary>
	/// Indexed by the constructor's levelIndex. An index outside the array throws
	/// IndexOutOfRangeException before the level is set.
	/// </summary>
	private static readonly int[] levels;

	private byte code;

	private int level;

	/// <summary>
	/// Never null for kinds made by the four-parameter constructor: when no parent is given, the
	/// kind points to itself.
	/// </summary>
	private TagKind parent;

	/// <summary>
	/// Equality is by reference, so comparing against these fields matches only when they hold the
	/// very instances the cache hands out.
	/// </summary>
	public static readonly TagKind Option01;

	public static readonly TagKind Option02;

	public static readonly TagKind Option03;

	public static readonly TagKind Option04;

	public static readonly TagKind Option05;

	public static readonly TagKind Option06;

	public static readonly TagKind Option07;

	public static readonly TagKind Option08;

	public static readonly TagKind Option09;

	public static readonly TagKind Option10;

	public static readonly TagKind Option11;

	public static readonly TagKind Option12;

	public static readonly TagKind Option13;

	public static readonly TagKind Option14;

	public static readonly TagKind Option15;

	public static readonly TagKind Option16;

	public static readonly TagKind Option17;

	public static readonly TagKind Option18;

	public static readonly TagKind Option19;

	public static readonly TagKind Option20;

	public static readonly TagKind Option21;

	public static readonly TagKind Option22;

	public static readonly TagKind Option23;

	public static readonly TagKind Option24;

	public static readonly TagKind Option25;

	public static readonly TagKind Option26;

	public static readonly TagKind Option27;

	public static readonly TagKind Option28;

	public static readonly TagKind Option29;

	public static readonly TagKind Option30;

	private readonly string name = string.Empty;

	private TagKind(string name, byte code, TagKind parent, int levelIndex)
	{
		this.name = name;
		// A null parent makes the kind its own parent, so walking GetParent upward ends at a kind
		// whose parent is itself.
		SetParent(parent ?? this);
		SetCode(code);
		SetLevel(levels[levelIndex]);
	}

	internal byte GetCode()
	{
		return code;
	}

	private void SetCode(byte value)
	{
		code = value;
	}

	internal int GetLevel()
	{
		return level;
	}

	private void SetLevel(int value)
	{
		level = value;
	}

	internal TagKind GetParent()
	{
		return parent;
	}

	private void SetParent(TagKind value)
	{
		parent = value;
	}

	public override bool Equals(object obj)
	{
		return Equals(obj as TagKind);
	}

	/// <summary>
	/// Identity comparison: two kinds with the same name and code are still unequal unless they are
	/// the same object. The cache in Resolve keeps one object per key.
	/// </summary>
	public bool Equals(TagKind other)
	{
		if ((object)other == null)
		{
			return false;
		}
		return (object)this == (object)other;
	}

	/// <summary>
	/// Identity hash, matching the reference-based Equals so that kinds work correctly as
	/// dictionary keys.
	/// </summary>
	public override int GetHashCode()
	{
		return base.GetHashCode();
	}

	/// <summary>
	/// Both null, or the same object, gives true. A null left with a non-null right gives false.
	/// Otherwise Equals decides, and it returns false for a null right.
	/// </summary>
	public static bool operator ==(TagKind left, TagKind right)
	{
		if ((object)left == (object)right)
		{
			return true;
		}
		if ((object)left == null)
		{
			return false;
		}
		return left.Equals(right);
	}

	public static bool operator !=(TagKind left, TagKind right)
	{
		return !(left == right);
	}

	public override string ToString()
	{
		return name;
	}

	public static implicit operator TagKind(string key)
	{
		// Lowercasing makes the lookup case-insensitive, provided the cache keys are lowercase. A
		// null key throws NullReferenceException here, and a name not yet in the cache throws
		// ArgumentException with the key in its message.
		key = key.ToLowerInvariant();
		if (instances.ContainsKey(key))
		{
			return instances[key];
		}
		throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1580340966), key));
	}

	public static explicit operator string(TagKind kind)
	{
		// A null kind throws NullReferenceException rather than returning null.
		return kind.name;
	}

	private static TagKind Resolve(string key)
	{
		// The key is lowercased before both lookups, so a factory key is reachable here only if it
		// is itself all lowercase. An unknown key throws KeyNotFoundException from the factories
		// indexer.
		key = key.ToLowerInvariant();
		if (!instances.ContainsKey(key))
		{
			// Reading Value may call Resolve for another key, so a kind this one depends on is
			// built and cached first. For example, resolving the first entry also builds the kind
			// registered at the fourteenth entry, which fourteen other entries pass in.
			instances[key] = GetFactories()[key].Value;
		}
		return instances[key];
	}

	private static System.Collections.Generic.Dictionary<string, System.Lazy<TagKind>> GetFactories()
	{
		if (factories == null)
		{
			factories = CreateFactories();
		}
		return factories;
	}

	private static System.Collections.Generic.Dictionary<string, System.Lazy<TagKind>> CreateFactories()
	{
		// Holds thirty-one entries. Add throws ArgumentException on a repeated key, so every
		// decoded key must differ. Lambdas run only when Value is read, so an entry may resolve a
		// key that is added further down the list.
		System.Collections.Generic.Dictionary<string, System.Lazy<TagKind>> dictionary = new System.Collections.Generic.Dictionary<string, System.Lazy<TagKind>>();
		dictionary.Add(StringDecoder2.GetString(1580722358), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580722358), 1, Resolve(StringDecoder2.GetString(1580709982)))));
		dictionary.Add(StringDecoder2.GetString(1580723017), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580723017), 1, Resolve(StringDecoder2.GetString(1580709982)))));
		dictionary.Add(StringDecoder2.GetString(1580605910), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580605910), 1, Resolve(StringDecoder2.GetString(1580709982)))));
		dictionary.Add(StringDecoder2.GetString(1580381947), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580381947), 1, Resolve(StringDecoder2.GetString(1580709982)))));
		dictionary.Add(StringDecoder2.GetString(1580381837), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580381837), 2, Resolve(StringDecoder2.GetString(1580709982)))));
		dictionary.Add(StringDecoder2.GetString(1580381828), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580381828), 2, Resolve(StringDecoder2.GetString(1580709982)))));
		dictionary.Add(StringDecoder2.GetString(1580381855), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580381855), 2, Resolve(StringDecoder2.GetString(1580709982)))));
		dictionary.Add(StringDecoder2.GetString(1580381840), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580381840), 2, Resolve(StringDecoder2.GetString(1580709982)))));
		dictionary.Add(StringDecoder2.GetString(1580723026), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580723026), 3, Resolve(StringDecoder2.GetString(1580709982)))));
		dictionary.Add(StringDecoder2.GetString(1580723045), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580723045), 3, Resolve(StringDecoder2.GetString(1580709982)))));
		dictionary.Add(StringDecoder2.GetString(1580565555), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580565555), 3, Resolve(StringDecoder2.GetString(1580709982)))));
		dictionary.Add(StringDecoder2.GetString(1580723035), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580723035), 3, Resolve(StringDecoder2.GetString(1580709982)))));
		dictionary.Add(StringDecoder2.GetString(1580723068), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580723068), 3, Resolve(StringDecoder2.GetString(1580709982)))));
		// Its lambda resolves no other key, so building it never recurses. Fourteen entries around
		// it pass in the kind it produces.
		dictionary.Add(StringDecoder2.GetString(1580709982), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580709982), 3, 4)));
		dictionary.Add(StringDecoder2.GetString(1580723008), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580723008), 3, Resolve(StringDecoder2.GetString(1580709982)))));
		// This entry also resolves nothing, and the three entries after it pass in the kind it
		// produces.
		dictionary.Add(StringDecoder2.GetString(1580381897), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580381897), 4, 3)));
		dictionary.Add(StringDecoder2.GetString(1580381909), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580381909), 4, Resolve(StringDecoder2.GetString(1580381897)))));
		dictionary.Add(StringDecoder2.GetString(1580381891), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580381891), 4, Resolve(StringDecoder2.GetString(1580381897)))));
		dictionary.Add(StringDecoder2.GetString(1580340938), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580340938), 4, Resolve(StringDecoder2.GetString(1580381897)))));
		// Resolves the key added on the next line. This works because nothing runs until Value is
		// read.
		dictionary.Add(StringDecoder2.GetString(1580565707), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580565707), 5, Resolve(StringDecoder2.GetString(1580631816)))));
		dictionary.Add(StringDecoder2.GetString(1580631816), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580631816), 5)));
		dictionary.Add(StringDecoder2.GetString(1580605651), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580605651), 6, 3)));
		// The key and the constructor's name come from different ids, so this kind's ToString need
		// not equal the key it is cached under.
		dictionary.Add(StringDecoder2.GetString(1580381881), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580381921), 6, Resolve(StringDecoder2.GetString(1580605651)))));
		dictionary.Add(StringDecoder2.GetString(1580381737), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580381737), 7, 3)));
		dictionary.Add(StringDecoder2.GetString(1580381731), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580381731), 7, Resolve(StringDecoder2.GetString(1580381737)))));
		dictionary.Add(StringDecoder2.GetString(1580381748), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580381748), 7, Resolve(StringDecoder2.GetString(1580381737)))));
		dictionary.Add(StringDecoder2.GetString(1580711229), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580711229), 8, 3)));
		// The two code-9 entries each have their own Lazy, so they produce two distinct kinds that
		// compare unequal even though they share a code.
		dictionary.Add(StringDecoder2.GetString(1580340959), new System.Lazy<TagKind>(() => new TagKind(9)));
		dictionary.Add(StringDecoder2.GetString(1580340973), new System.Lazy<TagKind>(() => new TagKind(9)));
		dictionary.Add(StringDecoder2.GetString(1580722351), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580722351), 10)));
		dictionary.Add(StringDecoder2.GetString(1580644529), new System.Lazy<TagKind>(() => new TagKind(StringDecoder2.GetString(1580644529), 11)));
		return dictionary;
	}
}
