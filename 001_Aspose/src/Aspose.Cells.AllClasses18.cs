/*
 * Converts between TableStyleType values and built-in style name strings held in StringTable.
 * GetStyleName picks a table key for each enum member, and GetStyleType reverses it by comparing
 * the input against the same keys. To keep the reverse lookup cheap, GetStyleType first switches
 * on the string length, then on its last character, and only then runs full string comparisons.
 * Anything it cannot match, including null, comes back as Custom, which is also the type whose key
 * GetStyleName returns for Custom and for any unlisted value.
 */
using Aspose.Cells.Tables;

internal sealed class TableStyleNames
{
	/// <summary>
	/// When adding a member here, add a matching comparison in GetStyleType under the branch for
	/// the name's length and last character, or the name will read back as Custom.
	/// </summary>
	internal static string GetStyleName(TableStyleType tsType)
	{
		switch (tsType)
		{
		// GetStyleType compares against this key only when the input is four characters long.
		case TableStyleType.None:
			return StringTable.xjd(-301366022);
		// GetStyleType checks the Light1 to Light9 keys in its length-16 branch and the Light10 to
		// Light21 keys in its length-17 branch.
		case TableStyleType.TableStyleLight1:
			return StringTable.xjd(-301954381);
		case TableStyleType.TableStyleLight2:
			return StringTable.xjd(-301954396);
		case TableStyleType.TableStyleLight3:
			return StringTable.xjd(-301954419);
		case TableStyleType.TableStyleLight4:
			return StringTable.xjd(-301954314);
		case TableStyleType.TableStyleLight5:
			return StringTable.xjd(-301954337);
		case TableStyleType.TableStyleLight6:
			return StringTable.xjd(-301954368);
		case TableStyleType.TableStyleLight7:
			return StringTable.xjd(-301954519);
		case TableStyleType.TableStyleLight8:
			return StringTable.xjd(-301954542);
		case TableStyleType.TableStyleLight9:
			return StringTable.xjd(-301954437);
		case TableStyleType.TableStyleLight10:
			return StringTable.xjd(-301954452);
		case TableStyleType.TableStyleLight11:
			return StringTable.xjd(-301954476);
		case TableStyleType.TableStyleLight12:
			return StringTable.xjd(-301954116);
		case TableStyleType.TableStyleLight13:
			return StringTable.xjd(-301954140);
		case TableStyleType.TableStyleLight14:
			return StringTable.xjd(-301954164);
		case TableStyleType.TableStyleLight15:
			return StringTable.xjd(-301954060);
		case TableStyleType.TableStyleLight16:
			return StringTable.xjd(-301954084);
		case TableStyleType.TableStyleLight17:
			return StringTable.xjd(-301954108);
		case TableStyleType.TableStyleLight18:
			return StringTable.xjd(-301954260);
		case TableStyleType.TableStyleLight19:
			return StringTable.xjd(-301954284);
		case TableStyleType.TableStyleLight20:
			return StringTable.xjd(-301954180);
		case TableStyleType.TableStyleLight21:
			return StringTable.xjd(-301954204);
		// GetStyleType checks the Medium1 to Medium9 keys in its length-17 branch and the Medium10
		// to Medium28 keys in its length-18 branch.
		case TableStyleType.TableStyleMedium1:
			return StringTable.xjd(-301954228);
		case TableStyleType.TableStyleMedium2:
			return StringTable.xjd(-301954892);
		case TableStyleType.TableStyleMedium3:
			return StringTable.xjd(-301954916);
		case TableStyleType.TableStyleMedium4:
			return StringTable.xjd(-301954940);
		case TableStyleType.TableStyleMedium5:
			return StringTable.xjd(-301954836);
		case TableStyleType.TableStyleMedium6:
			return StringTable.xjd(-301954860);
		case TableStyleType.TableStyleMedium7:
			return StringTable.xjd(-301955012);
		case TableStyleType.TableStyleMedium8:
			return StringTable.xjd(-301955036);
		case TableStyleType.TableStyleMedium9:
			return StringTable.xjd(-301179852);
		case TableStyleType.TableStyleMedium10:
			return StringTable.xjd(-301955060);
		case TableStyleType.TableStyleMedium11:
			return StringTable.xjd(-301954965);
		case TableStyleType.TableStyleMedium12:
			return StringTable.xjd(-301954990);
		case TableStyleType.TableStyleMedium13:
			return StringTable.xjd(-301954631);
		case TableStyleType.TableStyleMedium14:
			return StringTable.xjd(-301954656);
		case TableStyleType.TableStyleMedium15:
			return StringTable.xjd(-301954673);
		case TableStyleType.TableStyleMedium16:
			return StringTable.xjd(-301954570);
		case TableStyleType.TableStyleMedium17:
			return StringTable.xjd(-301954595);
		case TableStyleType.TableStyleMedium18:
			return StringTable.xjd(-301954620);
		case TableStyleType.TableStyleMedium19:
			return StringTable.xjd(-301954781);
		case TableStyleType.TableStyleMedium20:
			return StringTable.xjd(-301954806);
		case TableStyleType.TableStyleMedium21:
			return StringTable.xjd(-301954728);
		case TableStyleType.TableStyleMedium22:
			return StringTable.xjd(-301954703);
		case TableStyleType.TableStyleMedium23:
			return StringTable.xjd(-301954745);
		case TableStyleType.TableStyleMedium24:
			return StringTable.xjd(-301953362);
		case TableStyleType.TableStyleMedium25:
			return StringTable.xjd(-301953387);
		case TableStyleType.TableStyleMedium26:
			return StringTable.xjd(-301953284);
		case TableStyleType.TableStyleMedium27:
			return StringTable.xjd(-301953317);
		case TableStyleType.TableStyleMedium28:
			return StringTable.xjd(-301953342);
		// GetStyleType checks the Dark1 to Dark9 keys in its length-15 branch and Dark10 and
		// Dark11 in its length-16 branch.
		case TableStyleType.TableStyleDark1:
			return StringTable.xjd(-301953495);
		case TableStyleType.TableStyleDark2:
			return StringTable.xjd(-301953517);
		case TableStyleType.TableStyleDark3:
			return StringTable.xjd(-301953531);
		case TableStyleType.TableStyleDark4:
			return StringTable.xjd(-301953425);
		case TableStyleType.TableStyleDark5:
			return StringTable.xjd(-301953455);
		case TableStyleType.TableStyleDark6:
			return StringTable.xjd(-301953093);
		case TableStyleType.TableStyleDark7:
			return StringTable.xjd(-301953107);
		case TableStyleType.TableStyleDark8:
			return StringTable.xjd(-301953129);
		case TableStyleType.TableStyleDark9:
			return StringTable.xjd(-301953031);
		case TableStyleType.TableStyleDark10:
			return StringTable.xjd(-301953053);
		case TableStyleType.TableStyleDark11:
			return StringTable.xjd(-301953068);
		// Custom and default return the same key, so an out-of-range enum value is named like
		// Custom and reads back as Custom.
		case TableStyleType.Custom:
			return StringTable.xjd(-301179925);
		default:
			return StringTable.xjd(-301179925);
		}
	}

	/// <summary>
	/// Returns the TableStyleType whose GetStyleName key equals the input, using C# string ==,
	/// which is ordinal and case-sensitive; null, unmatched text and a name that differs only in
	/// casing all yield Custom.
	/// </summary>
	internal static TableStyleType GetStyleType(string tableStyleBuiltIn)
	{
		// A null name skips every branch and reaches the final return of Custom.
		if (tableStyleBuiltIn != null)
		{
			int length = tableStyleBuiltIn.Length;
			// Length 4 is checked only against the None key and length 11 only against the Custom
			// key, before the general switch handles the other lengths.
			if (length != 4)
			{
				if (length != 11)
				{
					// Each case reads the character at the last index, which narrows the input to
					// one, two or three full comparisons; a key placed under a branch of the wrong
					// length could never match.
					switch (length)
					{
					// Lengths 12 to 14 have no candidate keys, so they fall through to the Custom
					// result.
					case 12:
					case 13:
					case 14:
						break;
					case 15:
						// Index 14 is the last character of a length-15 name; '1' to '9' each
						// select one Dark candidate, and any other character falls out to Custom.
						switch (tableStyleBuiltIn[14])
						{
						case '1':
							// Each candidate test is a full == comparison with the key
							// GetStyleName returns for that same member, so the two methods must
							// keep their keys in step.
							if (tableStyleBuiltIn == StringTable.xjd(-301953495))
							{
								return TableStyleType.TableStyleDark1;
							}
							break;
						case '2':
							if (tableStyleBuiltIn == StringTable.xjd(-301953517))
							{
								return TableStyleType.TableStyleDark2;
							}
							break;
						case '3':
							if (tableStyleBuiltIn == StringTable.xjd(-301953531))
							{
								return TableStyleType.TableStyleDark3;
							}
							break;
						case '4':
							if (tableStyleBuiltIn == StringTable.xjd(-301953425))
							{
								return TableStyleType.TableStyleDark4;
							}
							break;
						case '5':
							if (tableStyleBuiltIn == StringTable.xjd(-301953455))
							{
								return TableStyleType.TableStyleDark5;
							}
							break;
						case '6':
							if (tableStyleBuiltIn == StringTable.xjd(-301953093))
							{
								return TableStyleType.TableStyleDark6;
							}
							break;
						case '7':
							if (tableStyleBuiltIn == StringTable.xjd(-301953107))
							{
								return TableStyleType.TableStyleDark7;
							}
							break;
						case '8':
							if (tableStyleBuiltIn == StringTable.xjd(-301953129))
							{
								return TableStyleType.TableStyleDark8;
							}
							break;
						case '9':
							if (tableStyleBuiltIn == StringTable.xjd(-301953031))
							{
								return TableStyleType.TableStyleDark9;
							}
							break;
						}
						break;
					case 16:
						// For length 16, a last character of '0' can only be Dark10, '1' is shared
						// by Light1 and Dark11, which are tried in turn, and '2' to '9' select one
						// Light style each.
						switch (tableStyleBuiltIn[15])
						{
						case '0':
							if (tableStyleBuiltIn == StringTable.xjd(-301953053))
							{
								return TableStyleType.TableStyleDark10;
							}
							break;
						case '1':
							if (tableStyleBuiltIn == StringTable.xjd(-301954381))
							{
								return TableStyleType.TableStyleLight1;
							}
							// If the input equals neither the Light1 nor the Dark11 key, control
							// breaks out and the method returns Custom.
							if (tableStyleBuiltIn == StringTable.xjd(-301953068))
							{
								return TableStyleType.TableStyleDark11;
							}
							break;
						case '2':
							if (tableStyleBuiltIn == StringTable.xjd(-301954396))
							{
								return TableStyleType.TableStyleLight2;
							}
							break;
						case '3':
							if (tableStyleBuiltIn == StringTable.xjd(-301954419))
							{
								return TableStyleType.TableStyleLight3;
							}
							break;
						case '4':
							if (tableStyleBuiltIn == StringTable.xjd(-301954314))
							{
								return TableStyleType.TableStyleLight4;
							}
							break;
						case '5':
							if (tableStyleBuiltIn == StringTable.xjd(-301954337))
							{
								return TableStyleType.TableStyleLight5;
							}
							break;
						case '6':
							if (tableStyleBuiltIn == StringTable.xjd(-301954368))
							{
								return TableStyleType.TableStyleLight6;
							}
							break;
						case '7':
							if (tableStyleBuiltIn == StringTable.xjd(-301954519))
							{
								return TableStyleType.TableStyleLight7;
							}
							break;
						case '8':
							if (tableStyleBuiltIn == StringTable.xjd(-301954542))
							{
								return TableStyleType.TableStyleLight8;
							}
							break;
						case '9':
							if (tableStyleBuiltIn == StringTable.xjd(-301954437))
							{
								return TableStyleType.TableStyleLight9;
							}
							break;
						}
						break;
					case 17:
						// Length 17 groups Light10 to Light21 with Medium1 to Medium9 by last
						// character, so '1' has three candidates (Light11, Light21, Medium1) and
						// each other character has two.
						switch (tableStyleBuiltIn[16])
						{
						case '0':
							if (tableStyleBuiltIn == StringTable.xjd(-301954452))
							{
								return TableStyleType.TableStyleLight10;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301954180))
							{
								return TableStyleType.TableStyleLight20;
							}
							break;
						case '1':
							if (tableStyleBuiltIn == StringTable.xjd(-301954476))
							{
								return TableStyleType.TableStyleLight11;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301954204))
							{
								return TableStyleType.TableStyleLight21;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301954228))
							{
								return TableStyleType.TableStyleMedium1;
							}
							break;
						case '2':
							if (tableStyleBuiltIn == StringTable.xjd(-301954116))
							{
								return TableStyleType.TableStyleLight12;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301954892))
							{
								return TableStyleType.TableStyleMedium2;
							}
							break;
						case '3':
							if (tableStyleBuiltIn == StringTable.xjd(-301954140))
							{
								return TableStyleType.TableStyleLight13;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301954916))
							{
								return TableStyleType.TableStyleMedium3;
							}
							break;
						case '4':
							if (tableStyleBuiltIn == StringTable.xjd(-301954164))
							{
								return TableStyleType.TableStyleLight14;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301954940))
							{
								return TableStyleType.TableStyleMedium4;
							}
							break;
						case '5':
							if (tableStyleBuiltIn == StringTable.xjd(-301954060))
							{
								return TableStyleType.TableStyleLight15;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301954836))
							{
								return TableStyleType.TableStyleMedium5;
							}
							break;
						case '6':
							if (tableStyleBuiltIn == StringTable.xjd(-301954084))
							{
								return TableStyleType.TableStyleLight16;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301954860))
							{
								return TableStyleType.TableStyleMedium6;
							}
							break;
						case '7':
							if (tableStyleBuiltIn == StringTable.xjd(-301954108))
							{
								return TableStyleType.TableStyleLight17;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301955012))
							{
								return TableStyleType.TableStyleMedium7;
							}
							break;
						case '8':
							if (tableStyleBuiltIn == StringTable.xjd(-301954260))
							{
								return TableStyleType.TableStyleLight18;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301955036))
							{
								return TableStyleType.TableStyleMedium8;
							}
							break;
						case '9':
							if (tableStyleBuiltIn == StringTable.xjd(-301954284))
							{
								return TableStyleType.TableStyleLight19;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301179852))
							{
								return TableStyleType.TableStyleMedium9;
							}
							break;
						}
						break;
					case 18:
						// Length 18 covers Medium10 to Medium28, pairing Medium1x with Medium2x by
						// last character; '9' has only Medium19, since the enum's medium styles
						// stop at Medium28.
						switch (tableStyleBuiltIn[17])
						{
						case '0':
							if (tableStyleBuiltIn == StringTable.xjd(-301955060))
							{
								return TableStyleType.TableStyleMedium10;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301954806))
							{
								return TableStyleType.TableStyleMedium20;
							}
							break;
						case '1':
							if (tableStyleBuiltIn == StringTable.xjd(-301954965))
							{
								return TableStyleType.TableStyleMedium11;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301954728))
							{
								return TableStyleType.TableStyleMedium21;
							}
							break;
						case '2':
							if (tableStyleBuiltIn == StringTable.xjd(-301954990))
							{
								return TableStyleType.TableStyleMedium12;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301954703))
							{
								return TableStyleType.TableStyleMedium22;
							}
							break;
						case '3':
							if (tableStyleBuiltIn == StringTable.xjd(-301954631))
							{
								return TableStyleType.TableStyleMedium13;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301954745))
							{
								return TableStyleType.TableStyleMedium23;
							}
							break;
						case '4':
							if (tableStyleBuiltIn == StringTable.xjd(-301954656))
							{
								return TableStyleType.TableStyleMedium14;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301953362))
							{
								return TableStyleType.TableStyleMedium24;
							}
							break;
						case '5':
							if (tableStyleBuiltIn == StringTable.xjd(-301954673))
							{
								return TableStyleType.TableStyleMedium15;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301953387))
							{
								return TableStyleType.TableStyleMedium25;
							}
							break;
						case '6':
							if (tableStyleBuiltIn == StringTable.xjd(-301954570))
							{
								return TableStyleType.TableStyleMedium16;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301953284))
							{
								return TableStyleType.TableStyleMedium26;
							}
							break;
						case '7':
							if (tableStyleBuiltIn == StringTable.xjd(-301954595))
							{
								return TableStyleType.TableStyleMedium17;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301953317))
							{
								return TableStyleType.TableStyleMedium27;
							}
							break;
						case '8':
							if (tableStyleBuiltIn == StringTable.xjd(-301954620))
							{
								return TableStyleType.TableStyleMedium18;
							}
							if (tableStyleBuiltIn == StringTable.xjd(-301953342))
							{
								return TableStyleType.TableStyleMedium28;
							}
							break;
						case '9':
							if (tableStyleBuiltIn == StringTable.xjd(-301954781))
							{
								return TableStyleType.TableStyleMedium19;
							}
							break;
						}
						// Every inner break lands here and then at the final return, so a name
						// with the right length and last character that still fails the full
						// comparison yields Custom.
						break;
					}
				}
				else if (tableStyleBuiltIn == StringTable.xjd(-301179925))
				{
					// Matching the Custom key gives the same result as the fallback below.
					return TableStyleType.Custom;
				}
			}
			else if (tableStyleBuiltIn == StringTable.xjd(-301366022))
			{
				// Length 4 maps to None only on an exact match; any other four-character string
				// becomes Custom.
				return TableStyleType.None;
			}
		}
		// Fallback for null, unsupported lengths and unmatched names; because GetStyleName also
		// returns the Custom key for Custom, that value reads back as Custom whichever branch its
		// string reaches.
		return TableStyleType.Custom;
	}
}
