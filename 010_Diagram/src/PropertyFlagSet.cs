/// <summary>
/// Control data that holds formatting and list settings as plain fields with defaults, such as
/// repeatCount 1, step 1, depth 8, level 2, and -1 for lastIndex and selectedIndex. The constructor
/// fixes three inherited values. ToFlagBit maps thirty PropertyId values to single bits 0 through
/// 30, skipping bit 19; id 4 gives 1 &lt;&lt; 1 = 2, and any unlisted id gives 0. HasFlag and
/// SetFlag use the separate flags field through ToExtendedFlagBit, where only id 42 maps to the
/// value 1. Every other id therefore tests false and sets nothing.
/// </summary>
internal sealed class PropertyFlagSet : ControlData
	{
		internal int sizeValue;

		internal int repeatCount = 1;

		internal int lastIndex = -1;

		internal int step = 1;

		internal int depth = 8;

		internal byte alignment;

		internal byte verticalAlign;

		internal char fillChar;

		internal int lineWeight;

		internal int indentLevel;

		internal byte level = 2;

		internal byte bold;

		internal byte italic;

		internal byte underline;

		internal byte strike;

		internal string fontName;

		internal string language;

		internal int flags;

		internal int selectedIndex = -1;

		internal PropertyFlagSet()
		{
			abdp = 746588187;
			abdv = 2;
			abds = -2147483643;
		}

		internal static int ToFlagBit(PropertyId e)
		{
			int num = 0;
			switch (e)
			{
			case (PropertyId)14:
				num = 0;
				break;
			case (PropertyId)4:
				num = 1;
				break;
			case (PropertyId)3:
				num = 2;
				break;
			case (PropertyId)25:
				num = 3;
				break;
			case (PropertyId)1:
				num = 4;
				break;
			case (PropertyId)26:
				num = 5;
				break;
			case (PropertyId)27:
				num = 6;
				break;
			case (PropertyId)5:
				num = 7;
				break;
			case (PropertyId)8:
				num = 8;
				break;
			case (PropertyId)28:
				num = 9;
				break;
			case (PropertyId)29:
				num = 10;
				break;
			case (PropertyId)30:
				num = 11;
				break;
			case (PropertyId)31:
				num = 12;
				break;
			case (PropertyId)32:
				num = 13;
				break;
			case (PropertyId)33:
				num = 14;
				break;
			case (PropertyId)34:
				num = 15;
				break;
			case (PropertyId)35:
				num = 16;
				break;
			case (PropertyId)36:
				num = 17;
				break;
			case (PropertyId)37:
				num = 18;
				break;
			case (PropertyId)38:
				num = 20;
				break;
			case (PropertyId)39:
				num = 21;
				break;
			case (PropertyId)40:
				num = 22;
				break;
			case (PropertyId)16:
				num = 23;
				break;
			case (PropertyId)12:
				num = 24;
				break;
			case (PropertyId)2:
				num = 25;
				break;
			case (PropertyId)7:
				num = 26;
				break;
			case (PropertyId)15:
				num = 27;
				break;
			case (PropertyId)9:
				num = 28;
				break;
			case (PropertyId)0:
				num = 29;
				break;
			case (PropertyId)41:
				num = 30;
				break;
			default:
				return 0;
			}
			return 1 << num;
		}

		private int ToExtendedFlagBit(PropertyId e)
		{
			if (e == (PropertyId)42)
			{
				return 1;
			}
			return 0;
		}

		internal bool HasFlag(PropertyId e)
		{
			return (flags & ToExtendedFlagBit(e)) != 0;
		}

		internal void SetFlag(PropertyId e)
		{
			flags |= ToExtendedFlagBit(e);
		}
	}
