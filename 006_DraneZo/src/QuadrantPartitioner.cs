/// <summary>
/// Expands a shorthand value into four dependent, non-inherited properties. BuildParameterMap
/// splits the value into tokens and pads them to four. It then maps each key listed by
/// GetDependencyKeys to a one-item list holding its token.
/// </summary>
internal sealed class QuadrantPartitioner : DependencyResolver
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580725427);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Quadrant;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override System.Collections.Generic.List<string> GetDependencyKeys()
	{
		return new System.Collections.Generic.List<string>
		{
			StringDecoder2.GetString(1580692076),
			StringDecoder2.GetString(1580692386),
			StringDecoder2.GetString(1580692459),
			StringDecoder2.GetString(1580692378)
		};
	}

	protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
	{
		System.Collections.Generic.IList<IMeasurement> list = TokenSplitter.Split(value);
		// One token a gives a, a, a, a; two tokens a, b give a, b, a, b; three tokens a, b, c give
		// a, b, c, b. Four tokens are used as they are.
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
		// More than four tokens throws an error built from the fifth token.
		if (list.Count > 4)
		{
			throw PropertyHandlerBase.CreateFromToken(list[4]);
		}
		// Keys are in the same order as GetDependencyKeys, so token 0 goes to the first key and
		// token 3 to the last.
		return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>>
		{
			{
				StringDecoder2.GetString(1580692076),
				new System.Collections.Generic.List<IMeasurement> { list[0] }
			},
			{
				StringDecoder2.GetString(1580692386),
				new System.Collections.Generic.List<IMeasurement> { list[1] }
			},
			{
				StringDecoder2.GetString(1580692459),
				new System.Collections.Generic.List<IMeasurement> { list[2] }
			},
			{
				StringDecoder2.GetString(1580692378),
				new System.Collections.Generic.List<IMeasurement> { list[3] }
			}
		};
	}
}
