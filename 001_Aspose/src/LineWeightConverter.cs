/// <summary>
/// Maps a code string and a size to a signed weight. It switches on the code's length and first
/// character, compares the code with one StringTable entry, and returns size times a factor of
/// 0.05, 0.1, 0.2, 0.3 or 0.4, negated for some codes; the six-character entry gives 0. A null or
/// unmatched code also returns 0. For example, a match on the 13-character entry with size 10
/// returns 1.0.
/// </summary>
internal sealed class LineWeightConverter
{
	internal static float GetLineWeight(string code, float size)
	{
		if (code != null)
		{
			switch (code.Length)
			{
			case 8:
				switch (code[0])
				{
				case 'e':
					if (code == StringTable.xjd(-300942219))
					{
						return size * 0.2f;
					}
					break;
				case 'n':
					if (code == StringTable.xjd(-300942332))
					{
						return size * 0.05f * -1f;
					}
					break;
				}
				break;
			case 14:
				switch (code[0])
				{
				case 'e':
					if (code == StringTable.xjd(-300942263))
					{
						return size * 0.3f;
					}
					break;
				case 'u':
					if (code == StringTable.xjd(-300941892))
					{
						return size * 0.4f;
					}
					break;
				case 's':
					if (code == StringTable.xjd(-300942234))
					{
						return size * 0.1f * -1f;
					}
					break;
				}
				break;
			case 15:
				switch (code[0])
				{
				case 'e':
					if (code == StringTable.xjd(-300941831))
					{
						return size * 0.3f * -1f;
					}
					break;
				case 'u':
					if (code == StringTable.xjd(-300941929))
					{
						return size * 0.3f * -1f;
					}
					break;
				}
				break;
			case 6:
				if (code == StringTable.xjd(-301354286))
				{
					return 0f;
				}
				break;
			case 9:
				if (code == StringTable.xjd(-300941913))
				{
					return size * 0.2f * -1f;
				}
				break;
			case 5:
				if (code == StringTable.xjd(-300941853))
				{
					return size * 0.05f;
				}
				break;
			case 13:
				if (code == StringTable.xjd(-300941857))
				{
					return size * 0.1f;
				}
				break;
			}
		}
		return 0f;
	}
}
