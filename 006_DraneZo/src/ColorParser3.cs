/*
 * Converts colour text to System.Drawing.Color and back. A static map of string keys to opaque RGB
 * colours, plus one transparent entry, is filled once by the static constructor. ParseColor first
 * looks up the lower-cased input there; on a miss it picks a parser by the text's prefix:
 * fixed-length hex digits, three delimited numeric components, or a delimited key looked up in the
 * map again. Successful parses are cached back into the same map. ToHexString writes channels out
 * as padded text, and AdjustBrightness rescales channels by which range a factor falls in.
 */
#nullable disable
#pragma warning disable
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Text;

internal sealed class ColorParser3
{
	/// <summary>
	/// Runs once before the class is first used. Entries go in through Add, so two keys decoding to
	/// the same text would throw and leave the type unusable. Repeated colour values under
	/// different keys, such as (0, 255, 255) or (169, 169, 169), are allowed.
	/// </summary>
	static ColorParser3()
	{
		_colorNameMap = new Dictionary<string, Color>();
		_colorNameMap.Add(StringDecoder2.GetString(1580679859), _initColor(240, 248, 255));
		_colorNameMap.Add(StringDecoder2.GetString(1580682563), _initColor(250, 235, 215));
		_colorNameMap.Add(StringDecoder2.GetString(1580682604), _initColor(0, 255, 255));
		_colorNameMap.Add(StringDecoder2.GetString(1580682593), _initColor(127, 255, 212));
		_colorNameMap.Add(StringDecoder2.GetString(1580682608), _initColor(240, 255, 255));
		_colorNameMap.Add(StringDecoder2.GetString(1580682500), _initColor(245, 245, 220));
		_colorNameMap.Add(StringDecoder2.GetString(1580682520), _initColor(255, 228, 196));
		_colorNameMap.Add(StringDecoder2.GetString(1580718449), _initColor(0, 0, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580682543), _initColor(255, 235, 205));
		_colorNameMap.Add(StringDecoder2.GetString(1580718341), _initColor(0, 0, 255));
		_colorNameMap.Add(StringDecoder2.GetString(1580682554), _initColor(138, 43, 226));
		_colorNameMap.Add(StringDecoder2.GetString(1580682693), _initColor(165, 42, 42));
		_colorNameMap.Add(StringDecoder2.GetString(1580682713), _initColor(222, 184, 135));
		_colorNameMap.Add(StringDecoder2.GetString(1580682729), _initColor(95, 158, 160));
		_colorNameMap.Add(StringDecoder2.GetString(1580682745), _initColor(127, 255, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580682632), _initColor(210, 105, 30));
		_colorNameMap.Add(StringDecoder2.GetString(1580682648), _initColor(255, 127, 80));
		_colorNameMap.Add(StringDecoder2.GetString(1580682668), _initColor(100, 149, 237));
		_colorNameMap.Add(StringDecoder2.GetString(1580682683), _initColor(255, 248, 220));
		_colorNameMap.Add(StringDecoder2.GetString(1580682312), _initColor(220, 20, 60));
		_colorNameMap.Add(StringDecoder2.GetString(1580682334), _initColor(0, 255, 255));
		_colorNameMap.Add(StringDecoder2.GetString(1580682323), _initColor(0, 0, 139));
		_colorNameMap.Add(StringDecoder2.GetString(1580682336), _initColor(0, 139, 139));
		_colorNameMap.Add(StringDecoder2.GetString(1580682353), _initColor(184, 134, 11));
		_colorNameMap.Add(StringDecoder2.GetString(1580682269), _initColor(169, 169, 169));
		_colorNameMap.Add(StringDecoder2.GetString(1580682258), _initColor(0, 100, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580682274), _initColor(169, 169, 169));
		_colorNameMap.Add(StringDecoder2.GetString(1580682291), _initColor(189, 183, 107));
		_colorNameMap.Add(StringDecoder2.GetString(1580682435), _initColor(139, 0, 139));
		_colorNameMap.Add(StringDecoder2.GetString(1580682477), _initColor(85, 107, 47));
		_colorNameMap.Add(StringDecoder2.GetString(1580682488), _initColor(255, 140, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580682379), _initColor(153, 50, 204));
		_colorNameMap.Add(StringDecoder2.GetString(1580682394), _initColor(139, 0, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580682408), _initColor(233, 150, 122));
		_colorNameMap.Add(StringDecoder2.GetString(1580682427), _initColor(143, 188, 143));
		_colorNameMap.Add(StringDecoder2.GetString(1580683076), _initColor(72, 61, 139));
		_colorNameMap.Add(StringDecoder2.GetString(1580683088), _initColor(47, 79, 79));
		_colorNameMap.Add(StringDecoder2.GetString(1580683132), _initColor(47, 79, 79));
		_colorNameMap.Add(StringDecoder2.GetString(1580683016), _initColor(0, 206, 209));
		_colorNameMap.Add(StringDecoder2.GetString(1580683028), _initColor(148, 0, 211));
		_colorNameMap.Add(StringDecoder2.GetString(1580683047), _initColor(255, 20, 147));
		_colorNameMap.Add(StringDecoder2.GetString(1580683060), _initColor(0, 191, 255));
		_colorNameMap.Add(StringDecoder2.GetString(1580683206), _initColor(105, 105, 105));
		_colorNameMap.Add(StringDecoder2.GetString(1580683220), _initColor(105, 105, 105));
		_colorNameMap.Add(StringDecoder2.GetString(1580683242), _initColor(30, 144, 255));
		_colorNameMap.Add(StringDecoder2.GetString(1580683253), _initColor(178, 34, 34));
		_colorNameMap.Add(StringDecoder2.GetString(1580683141), _initColor(255, 250, 240));
		_colorNameMap.Add(StringDecoder2.GetString(1580683159), _initColor(34, 139, 34));
		_colorNameMap.Add(StringDecoder2.GetString(1580683169), _initColor(255, 0, 255));
		_colorNameMap.Add(StringDecoder2.GetString(1580683191), _initColor(220, 220, 220));
		_colorNameMap.Add(StringDecoder2.GetString(1580681996), _initColor(248, 248, 255));
		_colorNameMap.Add(StringDecoder2.GetString(1580682015), _initColor(255, 215, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580682000), _initColor(218, 165, 32));
		_colorNameMap.Add(StringDecoder2.GetString(1580719606), _initColor(128, 128, 128));
		_colorNameMap.Add(StringDecoder2.GetString(1580682037), _initColor(0, 128, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580682185), _initColor(173, 255, 47));
		_colorNameMap.Add(StringDecoder2.GetString(1580682016), _initColor(128, 128, 128));
		_colorNameMap.Add(StringDecoder2.GetString(1580682203), _initColor(240, 255, 240));
		_colorNameMap.Add(StringDecoder2.GetString(1580682216), _initColor(255, 105, 180));
		_colorNameMap.Add(StringDecoder2.GetString(1580682238), _initColor(205, 92, 92));
		_colorNameMap.Add(StringDecoder2.GetString(1580682126), _initColor(75, 0, 130));
		_colorNameMap.Add(StringDecoder2.GetString(1580682141), _initColor(255, 255, 240));
		_colorNameMap.Add(StringDecoder2.GetString(1580682129), _initColor(240, 230, 140));
		_colorNameMap.Add(StringDecoder2.GetString(1580682149), _initColor(230, 230, 250));
		_colorNameMap.Add(StringDecoder2.GetString(1580682170), _initColor(255, 240, 245));
		_colorNameMap.Add(StringDecoder2.GetString(1580681798), _initColor(124, 252, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580681814), _initColor(255, 250, 205));
		_colorNameMap.Add(StringDecoder2.GetString(1580681827), _initColor(173, 216, 230));
		_colorNameMap.Add(StringDecoder2.GetString(1580681843), _initColor(240, 128, 128));
		_colorNameMap.Add(StringDecoder2.GetString(1580681730), _initColor(224, 255, 255));
		_colorNameMap.Add(StringDecoder2.GetString(1580681746), _initColor(250, 250, 210));
		_colorNameMap.Add(StringDecoder2.GetString(1580681783), _initColor(211, 211, 211));
		_colorNameMap.Add(StringDecoder2.GetString(1580681927), _initColor(144, 238, 144));
		_colorNameMap.Add(StringDecoder2.GetString(1580681942), _initColor(211, 211, 211));
		_colorNameMap.Add(StringDecoder2.GetString(1580682823), _initColor(255, 182, 193));
		_colorNameMap.Add(StringDecoder2.GetString(1580682839), _initColor(255, 160, 122));
		_colorNameMap.Add(StringDecoder2.GetString(1580682849), _initColor(32, 178, 170));
		_colorNameMap.Add(StringDecoder2.GetString(1580682765), _initColor(135, 206, 250));
		_colorNameMap.Add(StringDecoder2.GetString(1580682782), _initColor(119, 136, 153));
		_colorNameMap.Add(StringDecoder2.GetString(1580682789), _initColor(119, 136, 153));
		_colorNameMap.Add(StringDecoder2.GetString(1580682800), _initColor(176, 196, 222));
		_colorNameMap.Add(StringDecoder2.GetString(1580682975), _initColor(255, 255, 224));
		_colorNameMap.Add(StringDecoder2.GetString(1580682985), _initColor(0, 255, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580682978), _initColor(50, 205, 50));
		_colorNameMap.Add(StringDecoder2.GetString(1580682994), _initColor(250, 240, 230));
		_colorNameMap.Add(StringDecoder2.GetString(1580682886), _initColor(255, 0, 255));
		_colorNameMap.Add(StringDecoder2.GetString(1580682900), _initColor(128, 0, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580682923), _initColor(102, 205, 170));
		_colorNameMap.Add(StringDecoder2.GetString(1580682928), _initColor(0, 0, 205));
		_colorNameMap.Add(StringDecoder2.GetString(1580681539), _initColor(186, 85, 211));
		_colorNameMap.Add(StringDecoder2.GetString(1580681580), _initColor(147, 112, 219));
		_colorNameMap.Add(StringDecoder2.GetString(1580681593), _initColor(60, 179, 113));
		_colorNameMap.Add(StringDecoder2.GetString(1580681476), _initColor(123, 104, 238));
		_colorNameMap.Add(StringDecoder2.GetString(1580681490), _initColor(0, 250, 154));
		_colorNameMap.Add(StringDecoder2.GetString(1580681530), _initColor(72, 209, 204));
		_colorNameMap.Add(StringDecoder2.GetString(1580681664), _initColor(199, 21, 133));
		_colorNameMap.Add(StringDecoder2.GetString(1580681710), _initColor(25, 25, 112));
		_colorNameMap.Add(StringDecoder2.GetString(1580681723), _initColor(245, 255, 250));
		_colorNameMap.Add(StringDecoder2.GetString(1580681611), _initColor(255, 228, 225));
		_colorNameMap.Add(StringDecoder2.GetString(1580681627), _initColor(255, 228, 181));
		_colorNameMap.Add(StringDecoder2.GetString(1580681640), _initColor(255, 222, 173));
		_colorNameMap.Add(StringDecoder2.GetString(1580681658), _initColor(0, 0, 128));
		_colorNameMap.Add(StringDecoder2.GetString(1580681295), _initColor(253, 245, 230));
		_colorNameMap.Add(StringDecoder2.GetString(1580681309), _initColor(128, 128, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580681297), _initColor(107, 142, 35));
		_colorNameMap.Add(StringDecoder2.GetString(1580681313), _initColor(255, 165, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580681332), _initColor(255, 69, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580681220), _initColor(218, 112, 214));
		_colorNameMap.Add(StringDecoder2.GetString(1580681243), _initColor(238, 232, 170));
		_colorNameMap.Add(StringDecoder2.GetString(1580681255), _initColor(152, 251, 152));
		_colorNameMap.Add(StringDecoder2.GetString(1580681271), _initColor(175, 238, 238));
		_colorNameMap.Add(StringDecoder2.GetString(1580681411), _initColor(219, 112, 147));
		_colorNameMap.Add(StringDecoder2.GetString(1580681455), _initColor(255, 239, 213));
		_colorNameMap.Add(StringDecoder2.GetString(1580681470), _initColor(255, 218, 185));
		_colorNameMap.Add(StringDecoder2.GetString(1580681358), _initColor(205, 133, 63));
		_colorNameMap.Add(StringDecoder2.GetString(1580681347), _initColor(255, 192, 203));
		_colorNameMap.Add(StringDecoder2.GetString(1579537259), _initColor(221, 160, 221));
		_colorNameMap.Add(StringDecoder2.GetString(1580681364), _initColor(221, 160, 221));
		_colorNameMap.Add(StringDecoder2.GetString(1580681385), _initColor(176, 224, 230));
		_colorNameMap.Add(StringDecoder2.GetString(1580681400), _initColor(128, 0, 128));
		_colorNameMap.Add(StringDecoder2.GetString(1580718384), _initColor(255, 0, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580682063), _initColor(188, 143, 143));
		_colorNameMap.Add(StringDecoder2.GetString(1580682079), _initColor(65, 105, 225));
		_colorNameMap.Add(StringDecoder2.GetString(1580682095), _initColor(139, 69, 19));
		_colorNameMap.Add(StringDecoder2.GetString(1580682105), _initColor(250, 128, 114));
		_colorNameMap.Add(StringDecoder2.GetString(1580681958), _initColor(244, 164, 96));
		_colorNameMap.Add(StringDecoder2.GetString(1580681969), _initColor(46, 139, 87));
		_colorNameMap.Add(StringDecoder2.GetString(1580681862), _initColor(255, 245, 238));
		_colorNameMap.Add(StringDecoder2.GetString(1580681879), _initColor(160, 82, 45));
		_colorNameMap.Add(StringDecoder2.GetString(1580681898), _initColor(192, 192, 192));
		_colorNameMap.Add(StringDecoder2.GetString(1580681913), _initColor(135, 206, 235));
		_colorNameMap.Add(StringDecoder2.GetString(1580684623), _initColor(106, 90, 205));
		_colorNameMap.Add(StringDecoder2.GetString(1580684639), _initColor(112, 128, 144));
		_colorNameMap.Add(StringDecoder2.GetString(1580684655), _initColor(112, 128, 144));
		_colorNameMap.Add(StringDecoder2.GetString(1580684671), _initColor(255, 250, 250));
		_colorNameMap.Add(StringDecoder2.GetString(1580684656), _initColor(0, 255, 127));
		_colorNameMap.Add(StringDecoder2.GetString(1580684546), _initColor(70, 130, 180));
		_colorNameMap.Add(StringDecoder2.GetString(1580684562), _initColor(210, 180, 140));
		_colorNameMap.Add(StringDecoder2.GetString(1580684580), _initColor(0, 128, 128));
		_colorNameMap.Add(StringDecoder2.GetString(1580684601), _initColor(216, 191, 216));
		_colorNameMap.Add(StringDecoder2.GetString(1580684751), _initColor(255, 99, 71));
		_colorNameMap.Add(StringDecoder2.GetString(1580684738), _initColor(64, 224, 208));
		_colorNameMap.Add(StringDecoder2.GetString(1580684754), _initColor(238, 130, 238));
		_colorNameMap.Add(StringDecoder2.GetString(1580684769), _initColor(245, 222, 179));
		_colorNameMap.Add(StringDecoder2.GetString(1580718553), _initColor(255, 255, 255));
		_colorNameMap.Add(StringDecoder2.GetString(1580684789), _initColor(245, 245, 245));
		_colorNameMap.Add(StringDecoder2.GetString(1580718538), _initColor(255, 255, 0));
		_colorNameMap.Add(StringDecoder2.GetString(1580684676), _initColor(154, 205, 50));
		// Color.Transparent has alpha 0 but is not IsEmpty, so ParseColor's emptiness check still
		// returns it on a map hit.
		_colorNameMap.Add(StringDecoder2.GetString(1580718173), Color.Transparent);
	}

	/// <summary>
	/// For non-null input the result is either a non-empty colour or an exception; Color.Empty is
	/// returned only for null.
	/// </summary>
	public static Color ParseColor(DocumentContext2 colorManager, string str_colour)
	{
		if (str_colour == null)
		{
			return Color.Empty;
		}
		Color resultColor = Color.Empty;
		// Keys are matched on the lower-cased input, so the name table ignores case for callers;
		// ToLower here follows the current culture.
		if (_colorNameMap.ContainsKey(str_colour.ToLower()))
		{
			resultColor = _colorNameMap[str_colour.ToLower()];
		}
		// Color.Empty serves as the not-found marker. No stored value is Empty, since constructor
		// entries are real colours and cached results pass the emptiness check before caching, so
		// any hit returns here.
		if (resultColor.IsEmpty == false)
		{
			return resultColor;
		}
		// Prefixes are tried in this order with StartsWith, which is case-sensitive and
		// culture-aware, and the first match wins; a prefix that begins with another one has to be
		// tested ahead of it to be reached.
		if (str_colour.StartsWith(StringDecoder2.GetString(1580711850)))
		{
			resultColor = _getColorFromHex(str_colour);
		}
		else if (str_colour.StartsWith(StringDecoder2.GetString(1580679879)))
		{
			resultColor = _getColorFromGBGreen(str_colour);
		}
		else if (str_colour.StartsWith(StringDecoder2.GetString(1580681076)))
		{
			// This form is recognised but not parsed: it is rejected with LabelledItem, whereas
			// the later rejected forms throw a plain Exception.
			throw new LabelledItem(StringDecoder2.GetString(1579538039));
		}
		else if (str_colour.StartsWith(StringDecoder2.GetString(1579537980)))
		{
			resultColor = _getColorFromRGB(str_colour);
		}
		else if (str_colour.StartsWith(StringDecoder2.GetString(1579542389)))
		{
			resultColor = _getColorFromRedGB(str_colour);
		}
		else if (str_colour.StartsWith(StringDecoder2.GetString(1579538123)))
		{
			throw new System.Exception(StringDecoder2.GetString(1579538133));
		}
		else if (str_colour.StartsWith(StringDecoder2.GetString(1579538058)))
		{
			throw new System.Exception(StringDecoder2.GetString(1579538092));
		}
		else if (str_colour.StartsWith(StringDecoder2.GetString(1579522614)))
		{
			throw new System.Exception(StringDecoder2.GetString(1579536725));
		}
		else if (str_colour.StartsWith(StringDecoder2.GetString(1580338656)))
		{
			throw new System.Exception(StringDecoder2.GetString(1579536644));
		}
		// Still empty only when no prefix matched, since every parser either returns a non-empty
		// colour or throws; the message ends with the raw input.
		if (resultColor.IsEmpty)
		{
			throw new LabelledItem(StringDecoder2.GetString(1579536700) + str_colour);
		}

		// Caches under the input exactly as given, not lower-cased, so a later call hits this
		// entry only if its lower-cased text equals this key. The indexer overwrites an existing
		// key instead of throwing.
		_colorNameMap[str_colour] = resultColor;
		return resultColor;
	}

	/// <summary>
	/// Takes the text between the first occurrences of the two delimiters and looks it up in the
	/// map verbatim, without lower-casing, so it resolves constructor keys and earlier cached
	/// inputs. An unknown key throws KeyNotFoundException from the dictionary indexer, not
	/// LabelledItem.
	/// </summary>
	private static Color _getColorFromRedGB(string str_color)
	{
		int p_ind_left = str_color.IndexOf(StringDecoder2.GetString(1580704169));
		int p_ind_right = str_color.IndexOf(StringDecoder2.GetString(1580704161));
		if (p_ind_left != -1 && p_ind_right != -1)
		{
			str_color = StringSlicer.Slice(str_color, p_ind_left + 1, p_ind_right);
		}
		else
		{
			// A missing delimiter on either side is reported with the full input in the message.
			throw new LabelledItem(StringDecoder2.GetString(1579536842) + str_color + StringDecoder2.GetString(1579536873));
		}

		return _colorNameMap[str_color];
	}

	/// <summary>
	/// Reads three comma-separated components from between the delimiters. Each is trimmed and its
	/// first two characters are dropped. The rest is parsed as a float with NumberStyles.Any and
	/// the culture from CurrencyCulture, then divided by 255, so valid raw values run from 0 to
	/// 255. Example: a tail of 128 gives 0.50196, and 0.50196 * 255 + 0.5 = 128.5 truncates back to
	/// 128.
	/// </summary>
	private static Color _getColorFromRGB(string str_color)
	{
		float r = 0, g = 0, b = 0;
		int p_ind_left = str_color.IndexOf(StringDecoder2.GetString(1580709942));
		int p_ind_right = str_color.IndexOf(StringDecoder2.GetString(1580709332));
		try
		{
			if (p_ind_left != -1 && p_ind_right != -1)
			{
				str_color = StringSlicer.Slice(str_color, p_ind_left + 1, p_ind_right);
				string[] components = str_color.Split(',');
				// Anything other than exactly three parts is rejected, whether two or four.
				if (components.Length != 3)
				{
					throw new LabelledItem(StringDecoder2.GetString(1579536777) + str_color);
				}

				// Substring(2) throws for a trimmed component shorter than two characters, and a
				// bad number throws in float.Parse; the catch below converts both to LabelledItem.
				r = float.Parse(components[0].Trim().Substring(2), System.Globalization.NumberStyles.Any, CurrencyCulture.GetInstance().GetCulture()) / 255;
				g = float.Parse(components[1].Trim().Substring(2), System.Globalization.NumberStyles.Any, CurrencyCulture.GetInstance().GetCulture()) / 255;
				b = float.Parse(components[2].Trim().Substring(2), System.Globalization.NumberStyles.Any, CurrencyCulture.GetInstance().GetCulture()) / 255;
				// The check runs on the scaled values, so raw inputs below 0 or above 255 fail.
				if (r < 0 || r > 1 || g < 0 || g > 1 || b < 0 || b > 1)
				{
					throw new LabelledItem(StringDecoder2.GetString(1579536816));
				}
			}
			else
			{
				throw new ArgumentException(StringDecoder2.GetString(1579536464) + str_color);
			}
		}
		catch (Exception e)
		{
			// Every failure in the block, including the LabelledItems thrown above, is rewrapped
			// into a new LabelledItem that keeps only the message, dropping the original type and
			// stack trace.
			throw new LabelledItem(e.Message);
		}

		// Adding 0.5 before truncating rounds to nearest for these non-negative values; the
		// three-argument FromArgb makes the result opaque.
		return Color.FromArgb((int)(r * 255 + 0.5f), (int)(g * 255 + 0.5f), (int)(b * 255 + 0.5f));
	}

	/// <summary>
	/// Uses the same delimiters as _getColorFromRedGB but expects three comma-separated components.
	/// Each is turned into a fraction by _getRGBColorComponent and rounded back to 0–255. Example:
	/// raw parts 255, 0, and 50 with the suffix give 1, 0 and 0.5, so 255.5, 0.5 and 128.0 truncate
	/// to (255, 0, 128).
	/// </summary>
	private static Color _getColorFromGBGreen(string str_color)
	{
		int p_ind_left = str_color.IndexOf(StringDecoder2.GetString(1580704169));
		int p_ind_right = str_color.IndexOf(StringDecoder2.GetString(1580704161));
		if (p_ind_left != -1 && p_ind_right != -1)
		{
			str_color = StringSlicer.Slice(str_color, p_ind_left + 1, p_ind_right);
			try
			{
				string[] components = str_color.Split(',');
				if (components.Length != 3)
				{
					throw new LabelledItem(StringDecoder2.GetString(1579536388) + str_color + StringDecoder2.GetString(1580704161));
				}

				float r = _getRGBColorComponent(components[0], str_color);
				float g = _getRGBColorComponent(components[1], str_color);
				float b = _getRGBColorComponent(components[2], str_color);
				int ri = (int)((r) * 255 + 0.5);
				int gi = (int)((g) * 255 + 0.5);
				int bi = (int)((b) * 255 + 0.5);
				return Color.FromArgb(ri, gi, bi);
			}
			catch (Exception e)
			{
				// Rewraps any failure above, including the component-count and range errors, as a
				// new LabelledItem with the same message.
				throw new LabelledItem(e.Message);
			}
		}
		else
		{
			throw new LabelledItem(StringDecoder2.GetString(1579536842) + str_color + StringDecoder2.GetString(1579536444));
		}
	}

	/// <summary>
	/// Turns one component into a fraction in [0, 1]. With the suffix, the last character is
	/// dropped and the number is divided by 100; otherwise it is divided by 255. Example: 150 alone
	/// gives about 0.588, while 120 with the suffix gives 1.2 and throws. str_colour is used only
	/// in the error message.
	/// </summary>
	private static float _getRGBColorComponent(string str_v, string str_colour)
	{
		str_v = str_v.Trim();
		float v;

		if (str_v.EndsWith(StringDecoder2.GetString(1580711229)))
		{
			v = float.Parse(StringSlicer.Slice(str_v, 0, str_v.Length - 1),
				System.Globalization.NumberStyles.Any,
				CurrencyCulture.GetInstance().GetCulture()) / 100;
		}
		else
		{
			v = float.Parse(str_v, System.Globalization.NumberStyles.Any, CurrencyCulture.GetInstance().GetCulture()) / 255;
		}

		if (v < 0 || v > 1)
		{
			throw new LabelledItem(StringDecoder2.GetString(1579536577) + str_colour + StringDecoder2.GetString(1580445852) + str_v + StringDecoder2.GetString(1579536637));
		}

		return v;
	}

	/// <summary>
	/// Picks the layout from the total length alone, skipping the first character. Length 4 means
	/// three one-digit channels, 5 adds a one-digit alpha at the end, 7 means two-digit red, green
	/// and blue, and 9 puts a two-digit alpha before them. One-digit values are multiplied by 17,
	/// so f (15) becomes 255 and 8 becomes 136; pairs ff, 80, 00 give 255, 128, 0.
	/// </summary>
	private static Color _getColorFromHex(string str_color)
	{
		try
		{
			int length = str_color.Length;
			int alphaHex;
			switch (length)
			{
				case 5:
					// Substring(4) is the fifth character, the trailing alpha digit.
					alphaHex = int.Parse(str_color.Substring(4), System.Globalization.NumberStyles.HexNumber) * 17;
					break;
				case 9:
					// Alpha leads in the nine-character form, read from slice bounds 1 to 3, so
					// the colour pairs start at 3.
					alphaHex = int.Parse(StringSlicer.Slice(str_color, 1, 3), System.Globalization.NumberStyles.HexNumber);
					break;
				default:
					// Lengths 4 and 7 are opaque; any other length also lands here but fails in
					// the next switch.
					alphaHex = 255;
					break;
			}
			int red, green, blue;
			switch (length)
			{
				case 4:
				case 5:
					red = int.Parse(StringSlicer.Slice(str_color, 1, 2), System.Globalization.NumberStyles.HexNumber) * 17;
					green = int.Parse(StringSlicer.Slice(str_color, 2, 3), System.Globalization.NumberStyles.HexNumber) * 17;
					blue = int.Parse(StringSlicer.Slice(str_color, 3, 4), System.Globalization.NumberStyles.HexNumber) * 17;
					break;
				case 7:
					red = int.Parse(StringSlicer.Slice(str_color, 1, 3), System.Globalization.NumberStyles.HexNumber);
					green = int.Parse(StringSlicer.Slice(str_color, 3, 5), System.Globalization.NumberStyles.HexNumber);
					blue = int.Parse(StringSlicer.Slice(str_color, 5, 7), System.Globalization.NumberStyles.HexNumber);
					break;
				case 9:
					red = int.Parse(StringSlicer.Slice(str_color, 3, 5), System.Globalization.NumberStyles.HexNumber);
					green = int.Parse(StringSlicer.Slice(str_color, 5, 7), System.Globalization.NumberStyles.HexNumber);
					blue = int.Parse(StringSlicer.Slice(str_color, 7, 9), System.Globalization.NumberStyles.HexNumber);
					break;
				default:
					// An unsupported length throws a bare Exception, which the catch below reports
					// with the same message as a bad hex digit.
					throw new Exception();
			}
			return Color.FromArgb(alphaHex, red, green, blue);
		}
		catch (Exception)
		{
			throw new LabelledItem(StringDecoder2.GetString(1579536842) + str_color + StringDecoder2.GetString(1579536574));
		}
	}

	/// <summary>
	/// The output is '#', then red, green and blue, then alpha only when alpha is not 255.
	/// </summary>
	public static string ToHexString(Color color)
	{
		Color testColor = color;
		return _getColorString(testColor);
	}

	/// <summary>
	/// Each channel is formatted with the decoded format string; if that gives a single character,
	/// a '0' is placed before it, so every part has at least two characters. Alpha comes after blue
	/// and is written only for colours that are not fully opaque.
	/// </summary>
	private static string _getColorString(Color color)
	{
		StringBuilder s = new StringBuilder();
		s.Append('#');
		string v = color.R.ToString(StringDecoder2.GetString(1580565930));
		if (v.Length == 1)
		{
			s.Append('0');
		}
		s.Append(v);
		v = color.G.ToString(StringDecoder2.GetString(1580565930));
		if (v.Length == 1)
		{
			s.Append('0');
		}
		s.Append(v);
		v = color.B.ToString(StringDecoder2.GetString(1580565930));
		if (v.Length == 1)
		{
			s.Append('0');
		}
		s.Append(v);
		if (color.A != 255)
		{
			v = color.A.ToString(StringDecoder2.GetString(1580565930));
			if (v.Length == 1)
			{
				s.Append('0');
			}
			s.Append(v);
		}
		return s.ToString();
	}

	/// <summary>
	/// The three-argument FromArgb sets alpha to 255, so every table entry built here is opaque.
	/// </summary>
	static Color _initColor(int red, int green, int blue)
	{
		Color color = Color.FromArgb(red, green, blue);
		return color;
	}

	/// <summary>
	/// Tests run in order. Within 0.01 of 1 returns the input, and 2 or more returns white. Below 1
	/// goes to Whiteness, which scales channels by (1 + al). Other values, roughly 1.01 up to below
	/// 2, go to Blackness, which moves channels toward 255 by (al - 1). The near-1 test comes
	/// first, so 0.995 returns the input unscaled. Every changed result is opaque, since the
	/// input's alpha is not carried over.
	/// </summary>
	public static Color AdjustBrightness(Color color, float al)
	{
		float alpha = al;
		if (IsEquals(alpha))
		{
			return color;
		}
		else if (IsNaN(alpha))
		{
			return Color.White;
		}
		else if (IsMoreThanOne(alpha))
		{
			return Whiteness(color, alpha);
		}
		else
		{
			return Blackness(color, alpha);
		}
	}

	/// <summary>
	/// True when a lies strictly within 0.01 of 1: 1.005 gives v = 0.005 and passes, while 1.02
	/// gives 0.02 and fails.
	/// </summary>
	private static bool IsEquals(float a)
	{
		float v = a - 1f;
		return v < 0.01f && v > -0.01f;
	}

	/// <summary>
	/// Tests only a &gt;= 2; a NaN argument compares false and returns false.
	/// </summary>
	private static bool IsNaN(float a)
	{
		float alpha = a;
		return (alpha >= 2.0f);
	}

	/// <summary>
	/// True for any value under 1, negative ones included.
	/// </summary>
	private static bool IsMoreThanOne(float a)
	{
		float alpha = a;
		return (alpha < 1.0f);
	}

	/// <summary>
	/// Applies DecreaseByte to every channel with the same factor and returns an opaque colour.
	/// Example: (100, 200, 40) with 0.5 becomes (150, 255, 60), the middle channel clamped from
	/// 300.
	/// </summary>
	private static Color Whiteness(Color color, float amt)
	{
		byte red = DecreaseByte(color.R, amt);
		byte green = DecreaseByte(color.G, amt);
		byte blue = DecreaseByte(color.B, amt);
		return Color.FromArgb(red, green, blue);
	}

	/// <summary>
	/// Uses only the part of amt above 1 as the fraction. Calls from AdjustBrightness bring amt
	/// between about 1.01 and 2, so amt2 falls between about 0.01 and 1.
	/// </summary>
	private static Color Blackness(Color color, float amt)
	{
		float amt2 = amt;
		if (amt2 > 1.0f)
		{
			amt2 = amt2 - 1;
		}
		byte red = IncreaseByte(color.R, amt2);
		byte green = IncreaseByte(color.G, amt2);
		byte blue = IncreaseByte(color.B, amt2);
		return Color.FromArgb(red, green, blue);
	}

	/// <summary>
	/// Closes the fraction alpha of the gap between b and 255, truncating when cast back to byte.
	/// Example: b = 100 with alpha 0.5 gives 100 + 155 * 0.5 = 177.5, stored as 177.
	/// </summary>
	private static byte IncreaseByte(byte b, float alpha)
	{
		int addatt = (255 - b);
		b = (byte)(b + (addatt * alpha));
		if (b >= 255)
		{
			return 255;
		}
		else
		{
			return b;
		}
	}

	/// <summary>
	/// b - b * (-alpha) equals b * (1 + alpha), so a positive alpha raises the channel and a
	/// negative one lowers it, and results of 255 and above clamp to 255. Example: b = 120 with
	/// alpha 0.25 gives 150, while b = 220 gives 275 and clamps.
	/// </summary>
	private static byte DecreaseByte(byte b, float alpha)
	{
		int sub = (int)(b - (b * (-alpha)));
		if (sub >= 255)
		{
			return 255;
		}
		else
		{
			return (byte)sub;
		}
	}

	/// <summary>
	/// Compares the lower-cased input with two fixed decoded words, also lower-cased, so the match
	/// ignores case; a null input throws from ToLower.
	/// </summary>
	public static bool IsColorKeyword(string strColor)
	{
		string colorString = strColor.ToLower();
		return StringDecoder2.GetString(1579537279).ToLower() == colorString || StringDecoder2.GetString(1579537267).ToLower() == colorString;
	}

	#region Fields

	/// <summary>
	/// Keys use the default case-sensitive comparer. ParseColor lower-cases the input before its
	/// lookup, while _getColorFromRedGB looks up the inner text verbatim. The map starts with the
	/// static constructor's table and grows whenever ParseColor caches a parsed string.
	/// </summary>
	private static Dictionary<string, Color> _colorNameMap;

	#endregion Fields
}
