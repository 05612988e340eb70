/*
 * A fixed set of twelve token kinds with codes 0 to 11, of which only code 4 has a non-empty
 * label. The static constructor creates them and registers them in code order into a list, so
 * GetLabelAt(i) returns the label of the kind with code i.
 */
using System.Collections.Generic;
internal sealed class TokenKind5
{
	internal static readonly TokenKind5 Item0;

	internal static readonly TokenKind5 Item1;

	internal static readonly TokenKind5 Item2;

	internal static readonly TokenKind5 Item3;

	internal static readonly TokenKind5 Item4;

	internal static readonly TokenKind5 Item5;

	internal static readonly TokenKind5 Item6;

	internal static readonly TokenKind5 Item7;

	internal static readonly TokenKind5 Item8;

	internal static readonly TokenKind5 Item9;

	internal static readonly TokenKind5 Item10;

	internal static readonly TokenKind5 Item11;

	private static readonly List<TokenKind5> all;

	private readonly int code;

	private readonly string label;

	internal int GetCode()
	{
		return code;
	}

	internal string GetLabel()
	{
		return label;
	}

	internal static string GetLabelAt(int index)
	{
		// Valid indices are 0 to 11; any other index throws ArgumentOutOfRangeException from the
		// list.
		return all[index].label;
	}

	private TokenKind5(int code, string label)
	{
		this.code = code;
		this.label = label;
	}

	private static void RegisterAll()
	{
		Register(Item0);
		Register(Item1);
		Register(Item2);
		Register(Item3);
		Register(Item4);
		Register(Item5);
		Register(Item6);
		Register(Item7);
		Register(Item8);
		Register(Item9);
		Register(Item10);
		Register(Item11);
	}

	private static void Register(TokenKind5 kind)
	{
		all.Add(kind);
	}

	internal static IEnumerator<TokenKind5> EnumerateAll()
	{
		// Registers only when the list is empty, and the static constructor has already filled it,
		// so calls here just enumerate the existing twelve.
		if (all.Count == 0)
		{
			RegisterAll();
		}
		return all.GetEnumerator();
	}

	static TokenKind5()
	{
		Item0 = new TokenKind5(0, string.Empty);
		Item1 = new TokenKind5(1, string.Empty);
		Item2 = new TokenKind5(2, string.Empty);
		Item3 = new TokenKind5(3, string.Empty);
		Item4 = new TokenKind5(4, "Annotations");
		Item5 = new TokenKind5(5, string.Empty);
		Item6 = new TokenKind5(6, string.Empty);
		Item7 = new TokenKind5(7, string.Empty);
		Item8 = new TokenKind5(8, string.Empty);
		Item9 = new TokenKind5(9, string.Empty);
		Item10 = new TokenKind5(10, string.Empty);
		Item11 = new TokenKind5(11, string.Empty);
		// The list is created and filled only after every item exists; registering any earlier
		// would add null entries.
		all = new List<TokenKind5>();
		if (all.Count == 0)
		{
			RegisterAll();
		}
	}
}
