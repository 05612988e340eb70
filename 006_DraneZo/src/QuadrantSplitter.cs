/*
 * A shorthand property that splits a value into tokens, widens the token list to four entries and
 * maps each entry to one of the four keys from GetKeys, in the same order. Any token beyond the
 * fourth is rejected.
 */
using System.Collections.Generic;

internal sealed class QuadrantSplitter : IShorthandProperty
{
	public override string __ndda0a601cb8170c7a91cad7a()
	{
		return StringTable2.ezih(936648975);
	}

	public override CssValueType GetKind()
	{
		return CssValueType.bvpw;
	}

	public override bool __n1bd404801538898e3acda441()
	{
		return false;
	}

	public override List<string> GetKeys()
	{
		return new List<string>
		{
			StringTable2.ezih(936682128),
			StringTable2.ezih(936682210),
			StringTable2.ezih(936681771),
			StringTable2.ezih(936682202)
		};
	}

	protected override Dictionary<string, System.Collections.Generic.IList<IScriptValue>> BuildSplits(IPropertyRegistry A_0, IScriptValue dict)
	{
		System.Collections.Generic.IList<IScriptValue> list = TokenSplitter.egfc(dict);
		// One token fills all four slots, two give a,b,a,b, three give a,b,c,b, and four are used
		// as they are.
		switch (list.Count)
		{
		case 1:
			list.Add(list[0]);
			list.Add(list[0]);
			list.Add(list[0]);
			break;
		case 2:
			list.Add(list[0]);
			list.Add(list[1]);
			break;
		case 3:
			list.Add(list[1]);
			break;
		}
		// Five or more tokens throw, reporting the fifth.
		if (list.Count > 4)
		{
			throw ErrorFactory.blue(list[4]);
		}
		return new Dictionary<string, System.Collections.Generic.IList<IScriptValue>>
		{
			{
				StringTable2.ezih(936682128),
				new System.Collections.Generic.List<IScriptValue> { list[0] }
			},
			{
				StringTable2.ezih(936682210),
				new System.Collections.Generic.List<IScriptValue> { list[1] }
			},
			{
				StringTable2.ezih(936681771),
				new System.Collections.Generic.List<IScriptValue> { list[2] }
			},
			{
				StringTable2.ezih(936682202),
				new System.Collections.Generic.List<IScriptValue> { list[3] }
			}
		};
	}
}
