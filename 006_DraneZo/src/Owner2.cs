/*
 * Parses short notation strings into an Owner2 whose public fields hold the pieces, and exposes
 * those fields through name-id member access. Parse checks every character and then scans from the
 * end for marker strings. Build splits input at two bracket strings into a part before bracket1
 * and a part after it, and fills Label and Text from those parts. SetMember, GetFlags and Invoke
 * use the same numeric ids, so a field or method added to one needs a matching case in the others.
 * SetHandler lists the member names.
 */
using System;

internal sealed class Owner2 : DynamicMemberBase {
	public static DynamicArray<string> KnownTerms;

	public string Label;

	public string Base;

	public string FirstPart;

	public string SecondPart;

	public bool HasLabel;

	public bool IsPlain;

	public bool HasBase;

	public bool IsShort;

	public bool IsMarked;

	public string Text;

	static Owner2() {
		// The nine terms accepted by IsKnownTerm and by Build for the first character.
		KnownTerms = new DynamicArray<string>(new string[9]
		{
			StringDecoder2.GetString(1580711834),
			StringDecoder2.GetString(1580634088),
			StringDecoder2.GetString(1580636182),
			StringDecoder2.GetString(1580634013),
			StringDecoder2.GetString(1579441437),
			StringDecoder2.GetString(1579441428),
			StringDecoder2.GetString(1579441455),
			StringDecoder2.GetString(1579441446),
			StringDecoder2.GetString(1579441465)
		});
	}

	public Owner2() {
		Reset(this);
	}

	protected static void Reset(Owner2 _this) {
		_this.Label = null;
		_this.Base = null;
		_this.HasLabel = false;
		_this.IsPlain = false;
		_this.IsShort = false;
		_this.HasBase = false;
		_this.IsMarked = false;
		// Text starts as an empty string rather than null; the other string fields start as null.
		_this.Text = string.Empty;
		_this.FirstPart = null;
		_this.SecondPart = null;
	}

	public static bool IsKnownTerm(string c) {
		return KnownTerms.Contains(c);
	}

	public static bool IsTerminator(string c) {
		string text = StringFunctions.SubstringOptional(c, 0, new OptionalValue<int>(1, enableInterception: true));
		// Only the first character is tested: it passes if it is numeric or equals either of two
		// fixed strings.
		if (TextUtilities.IsNumericString(text) || text == StringDecoder2.GetString(1580704169) || text == StringDecoder2.GetString(1580698598)) {
			return true;
		}
		return false;
	}

	public static bool IsEndMarker(string c) {
		if (c != StringDecoder2.GetString(1580704052) && c != StringDecoder2.GetString(1580709144) && c != StringDecoder2.GetString(1580706615)) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Each start marker is also one of the three end markers, so IsEndMarker is true for it too.
	/// </summary>
	public static bool IsStartMarker(string c) {
		if (c != StringDecoder2.GetString(1580704052) && c != StringDecoder2.GetString(1580709144)) {
			return false;
		}
		return true;
	}

	public static bool HasTrailingMark(string text, int length) {
		// True when the first character is one fixed opening mark and the character at length - 1
		// is a closing mark.
		if (StringFunctions.SubstringOptional(text, 0, new OptionalValue<int>(1, enableInterception: true)) == StringDecoder2.GetString(1580704169) && StringFunctions.SubstringOptional(text, length - 1, new OptionalValue<int>(1, enableInterception: true)) == StringDecoder2.GetString(1580704161)) {
			return true;
		}
		return false;
	}

	public static Owner2 Parse(string input) {
		string text = null;
		Owner2 owner = new Owner2();
		int num = input.Length;
		// The wrapping pair is stripped: num drops by 2 and the text from position 1 is kept, and
		// IsMarked records that it was there.
		if (HasTrailingMark(input, num)) {
			num -= 2;
			input = StringFunctions.SubstringOptional(input, 1, new OptionalValue<int>(num, enableInterception: true));
			owner.IsMarked = true;
		}
		int i = 0;
		for (int num2 = num; i < num2; i++) {
			int code = StringFunctions.CharAtOptional(input, i).Value;
			string expr = StringFunctions.SubstringOptional(input, i, new OptionalValue<int>(1, enableInterception: true));
			// Any character that is not a digit, an end marker or a known term makes the whole
			// input invalid.
			if (!TextUtilities.IsDigit(code) && !IsEndMarker(expr) && !IsKnownTerm(expr)) {
				return null;
			}
		}
		string text2 = null;
		int num3 = -1;
		int j = 0;
		for (int num4 = num; j < num4; j++) {
			// j counts back from the end, so j == 0 is the last character; an end marker there
			// returns null.
			text = StringFunctions.CharAt(input, num - j - 1);
			if (!IsEndMarker(text)) {
				continue;
			}
			if (j == 0) {
				return null;
			}
			if (num3 == -1) {
				if (IsStartMarker(text)) {
					// A first start marker at j == 3 is only remembered; anywhere else it also
					// becomes FirstPart. For example, in a six-character input a start marker at
					// index 2 has j == 3.
					if (j == 3) {
						text2 = text;
					}
					else {
						owner.FirstPart = text;
						text2 = text;
					}
					num3 = j;
				}
			}
			else if (j == num3 + 4) {
				if (text == text2) {
					return null;
				}
				owner.FirstPart = text2;
				owner.SecondPart = text;
				return owner;
			}
		}
		// A start marker seen only at j == 3 leaves FirstPart null, so the result is null.
		if (owner.FirstPart != null) {
			return owner;
		}
		return null;
	}

	public static Owner2 Build(string input, string bracket1, string bracket2) {
		Owner2 owner = null;
		bool flag = true;
		bool flag2 = false;
		string text = string.Empty;
		string text2 = string.Empty;
		bool flag3 = false;
		int num = input.Length;
		if (HasTrailingMark(input, num)) {
			input = StringFunctions.SubstringOptional(input, 1, new OptionalValue<int>(num, enableInterception: true));
			num -= 2;
			flag2 = true;
		}
		int i = 0;
		for (int num2 = num; i < num2; i++) {
			int code = StringFunctions.CharAtOptional(input, i).Value;
			string text3 = StringFunctions.CharFromCode(code);
			if (i == 0) {
				// A bracket as the first character makes the input invalid, and a known term there
				// becomes Base instead of text.
				if (text3 == bracket1 || text3 == bracket2) {
					flag = false;
					break;
				}
				if (KnownTerms.Contains(text3)) {
					owner = new Owner2();
					owner.Base = text3;
					owner.HasBase = true;
					owner.IsMarked = flag2;
					continue;
				}
			}
			if (!TextUtilities.IsDigit(code) && text3 != bracket1 && text3 != bracket2) {
				flag = false;
				break;
			}
			// At i == 1, text holds the first character if it was a digit; if that equals the
			// filler string used below, the next character must be bracket1.
			if (i == 1 && text == StringDecoder2.GetString(1580706923) && text3 != bracket1) {
				flag = false;
				break;
			}
			// A second bracket1 is invalid; before bracket1, digits go to text and bracket2 is
			// dropped, and after it every character goes to text2.
			if (text3 == bracket1) {
				if (flag3) {
					flag = false;
					break;
				}
				flag3 = true;
			}
			else if (!flag3) {
				if (text3 != bracket2) {
					text += text3;
				}
			}
			else {
				text2 += text3;
			}
		}
		if (text2 == string.Empty) {
			// Without a bracket1 part, valid digit-only input becomes a plain, short result.
			// Otherwise the input is invalid, but an owner already created for a leading term is
			// still returned with only Base set.
			if (flag && text.Length > 0 && owner == null) {
				owner = new Owner2();
				owner.IsPlain = true;
				owner.Text = text;
				owner.IsShort = true;
				owner.IsMarked = flag2;
				return owner;
			}
			flag = false;
		}
		if (flag) {
			if (owner == null) {
				owner = new Owner2();
			}
			// The Label stem depends on whether bracket2 is null and is prefixed with the Base
			// between separators; one filler string is then added per character of text2.
			owner.Label = ((bracket2 != null) ? StringDecoder2.GetString(1579441456) : StringDecoder2.GetString(1579508947));
			if (owner.HasBase) {
				owner.Label = StringDecoder2.GetString(1580633887) + owner.Base + StringDecoder2.GetString(1580633887) + owner.Label;
			}
			owner.HasLabel = true;
			int j = 0;
			for (int length = text2.Length; j < length; j++) {
				owner.Label += StringDecoder2.GetString(1580706923);
			}
			owner.Text = Compose(text, text2);
			if (flag2) {
				owner.Text = StringDecoder2.GetString(1580698598) + owner.Text;
				// For marked input, Text gets a leading mark and Label becomes itself, a
				// separator, itself again and a closing mark.
				owner.Label = owner.Label + StringDecoder2.GetString(1579441607) + owner.Label + StringDecoder2.GetString(1580704161);
			}
			// IsShort is set only when exactly two characters follow bracket1, bracket2 is null
			// and there is no Base.
			if (text2.Length == 2 && bracket2 == null && !owner.HasBase) {
				owner.IsShort = true;
			}
		}
		return owner;
	}

	public static string Compose(string suffix, string reverseQuote) {
		string text = string.Empty;
		int length = reverseQuote.Length;
		int i = 0;
		for (int num = length; i < num; i++) {
			// Walks back from the end and keeps the prefix up to the last character that is not
			// the filler. For example, with length 3 and two trailing fillers, i == 2 stops the
			// loop and one character is kept.
			if (StringFunctions.SubstringOptional(reverseQuote, length - 1 - i, new OptionalValue<int>(1, enableInterception: true)) != StringDecoder2.GetString(1580706923)) {
				text = StringFunctions.SubstringOptional(reverseQuote, 0, new OptionalValue<int>(length - i, enableInterception: true));
				break;
			}
		}
		// If reverseQuote is empty or all filler, only suffix is returned; otherwise a separator
		// joins suffix and the trimmed part.
		if (text.Length > 0) {
			return suffix + StringDecoder2.GetString(1580704052) + text;
		}
		return suffix;
	}

	public bool Matches(Owner2 value) {
		return true;
	}

	public override object SetMember(string name, int nameId, object value, bool enableInterception) {
		switch (nameId) {
		case 1155919697:
			// Each case stores a converted copy of the value but returns the value it was given;
			// ids not listed fall through to the base class.
			Text = StringOps.ToStringValue(value);
			return value;
		case 1071779509:
			IsMarked = StringOps.ToBooleanValue(value);
			return value;
		case 1100297687:
			IsShort = StringOps.ToBooleanValue(value);
			return value;
		case 212147579:
			HasBase = StringOps.ToBooleanValue(value);
			return value;
		case 1022171860:
			IsPlain = StringOps.ToBooleanValue(value);
			return value;
		case 1819119922:
			HasLabel = StringOps.ToBooleanValue(value);
			return value;
		case 1419845928:
			SecondPart = StringOps.ToStringValue(value);
			return value;
		case 1469934249:
			FirstPart = StringOps.ToStringValue(value);
			return value;
		case 244005918:
			Base = StringOps.ToStringValue(value);
			return value;
		case 683148219:
			Label = StringOps.ToStringValue(value);
			return value;
		default:
			return base.SetMember(name, nameId, value, enableInterception);
		}
	}

	public override object GetFlags(string name, int nameId, bool searchProto, bool forWrite, bool enableInterception) {
		// The ids are split at 1022171860 into two smaller switches; each id is in the half that
		// matches its value.
		if (nameId <= 1022171860) {
			switch (nameId) {
			case 212147579:
				return HasBase;
			case 244005918:
				return Base;
			case 252212074:
				// This id returns a binding that names Matches; Invoke sends the same id to
				// Matches.
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579422811), 252212074);
			case 1022171860:
				return IsPlain;
			case 683148219:
				return Label;
			}
		}
		else {
			switch (nameId) {
			case 1155919697:
				return Text;
			case 1071779509:
				return IsMarked;
			case 1100297687:
				return IsShort;
			case 1819119922:
				return HasLabel;
			case 1419845928:
				return SecondPart;
			case 1469934249:
				return FirstPart;
			}
		}
		return base.GetFlags(name, nameId, searchProto, forWrite, enableInterception);
	}

	public override object Invoke(string name, int nameId, object[] args) {
		if (nameId == 252212074) {
			return Matches((Owner2)args[0]);
		}
		return base.Invoke(name, nameId, args);
	}

	public override void SetHandler(DynamicArray<string> accessors) {
		// Ten member names are added before the base class adds its own.
		accessors.Add(StringDecoder2.GetString(1580725621));
		accessors.Add(StringDecoder2.GetString(1579441630));
		accessors.Add(StringDecoder2.GetString(1579434618));
		accessors.Add(StringDecoder2.GetString(1579441662));
		accessors.Add(StringDecoder2.GetString(1579441545));
		accessors.Add(StringDecoder2.GetString(1579441561));
		accessors.Add(StringDecoder2.GetString(1579441583));
		accessors.Add(StringDecoder2.GetString(1579441585));
		accessors.Add(StringDecoder2.GetString(1579441245));
		accessors.Add(StringDecoder2.GetString(1579441262));
		base.SetHandler(accessors);
	}
}
