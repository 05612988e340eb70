/*
 * Holds a list of WordBox items and derives text and bounding boxes from them. The constructor
 * runs Initialize, which sets defaults and then takes the union bounds of the items through
 * UpdateBounds. Writer collects text from AppendState, and BuildText reads it back. Fields and
 * methods are also reached through integer keys in GetDoubleWithFlag, SetMember, GetFlags,
 * GetNumberWithFlags and Invoke, and a given key maps to the same member in each of them. Any key
 * not handled here falls through to the base class.
 */
using System;

sealed class LabelGroup : PdfDictionaryHolder
{

	public int Total;

	public bool IsLocked;

	public int Depth;

	public double Scale;

	public double Offset;

	/// <summary>
	/// Copied from Top by UpdateBounds after each item, and can also be overwritten by key.
	/// </summary>
	public double SavedMax;

	/// <summary>
	/// Copied from Bottom by UpdateBounds, the same way SavedMax follows Top.
	/// </summary>
	public double SavedMin;

	public bool IsActive;

	public int Slot;

	/// <summary>
	/// Each instance gets its own accumulator in Initialize, and SetMember can replace it.
	/// </summary>
	public TextAccumulator Writer;

	public LabelGroup(ChartNode a, DynamicArray<object> b) : base(default(Handle3))
	{
		Initialize(this, a, b);
	}

	protected static void Initialize(LabelGroup a, ChartNode b, DynamicArray<object> c)
	{
		a.Writer = new TextAccumulator();
		PdfDictionaryHolder.InitializeCollection(a);
		a.Slot = 0;
		a.Depth = 0;
		// Items must be assigned before UpdateBounds below, because UpdateBounds reads Items to
		// seed Left, XMin, Top and Bottom.
		a.Node = b;
		a.Items = c;
		a.IsActive = true;
		a.IsLocked = false;
		// Offset starts at -1.0, while Slot and Depth start at 0.
		a.Offset = -1.0;
		a.UpdateBounds();
	}

	public string BuildText()
	{
		return Writer.Buffer.ToString();
	}

	/// <summary>
	/// Concatenates each item's text in list order, so an empty list gives string.Empty. Every
	/// element must be a WordBox, or the cast throws.
	/// </summary>
	public string JoinLabels()
	{
		string text = string.Empty;
		int num = 0;
		DynamicArray<object> items = Items;
		while (num < items.Count)
		{
			WordBox word = (WordBox)items[num];
			num++;
			text = StringOps.Concat(text, word.GetText());
		}
		return text;
	}

	/// <summary>
	/// The escaped description of a is used when it is present. b is used only when a is null.
	/// </summary>
	public void AppendState(TextAccumulator a, string b)
	{

		if (a != null)
		{
			Writer.Buffer.Append(TextEscaper.DescribeValue(a));
		}
		else
		{
			Writer.Buffer.Append(TextEscaper.DescribeValue(b));
		}
	}

	/// <summary>
	/// Measures from the first item up to the first word containing a special character. The box is
	/// seeded from item 0 with XMin = Left and Top = Bottom, then widened by each word. When the
	/// special character is at index k &gt; 0, XMin is interpolated inside that word. For example,
	/// with Left 10, Width 40, length 8 and k 2, XMin = 10 + 40*2/8 = 20. At k 0 the loop stops
	/// without adding that word.
	/// </summary>
	public LayoutBox2 ComputeBounds()
	{
		LayoutBox2 box = new LayoutBox2();
		if (Items.Count > 0)
		{
			box.Left = ((WordBox)Items[0]).Left;
			box.Bottom = ((WordBox)Items[0]).Bottom;
			box.XMin = ((WordBox)Items[0]).Left;
			box.Top = ((WordBox)Items[0]).Bottom;
			WordBox word;
			int num = 0;
			DynamicArray<object> items = Items;
			while (num < items.Count)
			{
				word = (WordBox)items[num];
				num++;
				int num2 = TextUtilities.IndexOfSpecialChar(word.GetText());
				if (num2 > -1)
				{
					if (num2 == 0)
					{
						break;
					}
					box.XMin = word.Left + word.Width() * (double)num2 / word.GetLength();
					box.Top = System.Math.Max((double)word.Top, (double)box.Top);
					box.Bottom = System.Math.Min((double)word.Bottom, (double)box.Bottom);
					break;
				}
				box.XMin = word.XMin;
				box.Top = System.Math.Max((double)word.Top, (double)box.Top);
				box.Bottom = System.Math.Min((double)word.Bottom, (double)box.Bottom);
			}
		}
		return box;
	}

	/// <summary>
	/// Returns the items in reverse order, because each one is inserted at index 0.
	/// </summary>
	public DynamicArray<object> CloneItems()
	{
		DynamicArray<object> result = new DynamicArray<object>();
		int num = 0;
		DynamicArray<object> items = Items;
		while (num < items.Count)
		{
			WordBox word = (WordBox)items[num];
			num++;
			result.Insert(0, word);
			_ = word.Owner;
		}
		return result;
	}

	/// <summary>
	/// Returns the bounds of the last run of words that contain no special character. A word that
	/// has one is skipped and raises the flag, and the next plain word then restarts Left, Bottom
	/// and Top. For example, with words A, B*, C, D the box covers C through D. If every word has a
	/// special character, the seeded values from item 0 remain.
	/// </summary>
	public LayoutBox2 ComputeSegmentBounds()
	{
		LayoutBox2 box = new LayoutBox2();
		WordBox word;
		int num;
		bool flag = false;
		if (Items.Count > 0)
		{
			box.Left = ((WordBox)Items[0]).Left;
			box.Bottom = ((WordBox)Items[0]).Bottom;
			box.XMin = ((WordBox)Items[0]).Left;
			box.Top = ((WordBox)Items[0]).Bottom;
			num = 0;
			DynamicArray<object> items = Items;
			while (num < items.Count)
			{
				word = (WordBox)items[num];
				num++;
				if (TextUtilities.IndexOfSpecialChar(word.GetText()) > -1)
				{
					flag = true;
					continue;
				}
				if (flag)
				{
					flag = false;
					box.Left = word.Left;
					box.Bottom = word.Bottom;
					box.Top = word.Top;
				}
				box.XMin = word.XMin;
				box.Top = System.Math.Max((double)word.Top, (double)box.Top);
				box.Bottom = System.Math.Min((double)word.Bottom, (double)box.Bottom);
			}
		}
		return box;
	}

	/// <summary>
	/// Returns the first character of the first item. It returns null for an empty list, null text
	/// or empty text.
	/// </summary>
	public string GetFirstLabel()
	{
		if (Items.Count > 0)
		{
			if (((WordBox)Items[0]).GetText() != null)
			{
				if (((WordBox)Items[0]).GetLength() > 0)
				{
					return ((WordBox)Items[0]).GetCharAt(0);
				}
			}
			return null;
		}
		return null;
	}

	public bool FirstHasStyle()
	{
		if (Items.Count > 0)
		{
			return ((WordBox)Items[0]).HasStyle();
		}
		return false;
	}

	/// <summary>
	/// Has no empty check, so call it only when Items has at least one element. GetLastLabel checks
	/// the count before calling it.
	/// </summary>
	public WordBox GetLast()
	{
		return (WordBox)Items[Items.Count - 1];
	}

	/// <summary>
	/// Like GetLast, this assumes Items is non-empty.
	/// </summary>
	public WordBox GetFirst()
	{
		return (WordBox)Items[0];
	}

	public string GetLastLabel()
	{
		if (Items.Count > 0)
		{
			WordBox word = GetLast();
			if (word.GetText() != null)
			{
				if (word.GetLength() > 0)
				{
					return word.GetCharAt(word.GetLength() - 1);
				}
			}
			return null;
		}
		return null;
	}

	/// <summary>
	/// Takes the union of all items. The first item seeds the box, then Left and Bottom take the
	/// minimum while XMin and Top take the maximum. With an empty list nothing is written, and
	/// SavedMax and SavedMin keep their previous values.
	/// </summary>
	public void UpdateBounds()
	{
		bool flag = true;
		int num = 0;
		DynamicArray<object> items = Items;
		while (num < items.Count)
		{
			WordBox word = (WordBox)items[num];
			num++;
			if (flag)
			{
				Left = word.Left;
				XMin = word.XMin;
				Top = word.Top;
				Bottom = word.Bottom;
				flag = false;
			}
			else
			{
				Left = System.Math.Min((double)word.Left, (double)Left);
				XMin = System.Math.Max((double)word.XMin, (double)XMin);
				Top = System.Math.Max((double)word.Top, (double)Top);
				Bottom = System.Math.Min((double)word.Bottom, (double)Bottom);
			}
			SavedMax = Top;
			SavedMin = Bottom;
		}
	}

	/// <summary>
	/// Sets numeric fields by key and returns the input unchanged. Int fields truncate the value
	/// through the cast, so 3.9 stores 3. The boolean fields and Writer are not handled here, only
	/// in SetMember.
	/// </summary>
	public override double GetDoubleWithFlag(string a, int b, double c, bool d)
	{
		switch (b)
		{
		case 413646354:
			Slot = (int)c;
			return c;
		case 1489121681:
			SavedMin = c;
			return c;
		case 202283055:
			SavedMax = c;
			return c;
		case 269704935:
			Offset = c;
			return c;
		case 497803589:
			Scale = c;
			return c;
		case 2044730857:
			Depth = (int)c;
			return c;
		case 653470940:
			Total = (int)c;
			return c;
		default:
			return base.GetDoubleWithFlag(a, b, c, d);
		}
	}

	/// <summary>
	/// Converts each value through StringOps before storing it. Writer is cast directly, so a value
	/// of any other type throws.
	/// </summary>
	public override object SetMember(string a, int b, object c, bool d)
	{
		switch (b)
		{
		case 1291439277:
			Writer = (TextAccumulator)c;
			return c;
		case 413646354:
			Slot = StringOps.ToInt(c);
			return c;
		case 243357214:
			IsActive = StringOps.ToBool(c);
			return c;
		case 1489121681:
			SavedMin = StringOps.ToDouble(c);
			return c;
		case 202283055:
			SavedMax = StringOps.ToDouble(c);
			return c;
		case 269704935:
			Offset = StringOps.ToDouble(c);
			return c;
		case 497803589:
			Scale = StringOps.ToDouble(c);
			return c;
		case 2044730857:
			Depth = StringOps.ToInt(c);
			return c;
		case 209102917:
			IsLocked = StringOps.ToBool(c);
			return c;
		case 653470940:
			Total = StringOps.ToInt(c);
			return c;
		default:
			return base.SetMember(a, b, c, d);
		}
	}

	/// <summary>
	/// Method keys return a TargetMethodBinding that carries this object and the same key, and each
	/// of those keys has a matching case in Invoke. Field keys return current values, and 936573133
	/// returns the accumulated text.
	/// </summary>
	public override object GetFlags(string a, int b, bool c, bool d, bool e)
	{
		switch (b)
		{
		case 1169898256:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580479747), 1169898256);
		case 1247144978:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579448463), 1247144978);
		case 1913691991:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579448475), 1913691991);
		case 1963026265:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579449191), 1963026265);
		case 1709261967:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579449096), 1709261967);
		case 1494247615:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579449288), 1494247615);
		case 932033622:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579449307), 932033622);
		case 154603374:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579449146), 154603374);
		case 845267452:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579448483), 845267452);
		case 543401627:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579449161), 543401627);
		case 835658987:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579449110), 835658987);
		case 256454720:
			return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579449176), 256454720);
		case 1291439277:
			return Writer;
		case 936573133:
			return BuildText();
		case 1489121681:
			return SavedMin;
		case 413646354:
			return Slot;
		case 202283055:
			return SavedMax;
		case 243357214:
			return IsActive;
		case 209102917:
			return IsLocked;
		case 497803589:
			return Scale;
		case 269704935:
			return Offset;
		case 653470940:
			return Total;
		case 2044730857:
			return Depth;
		case 1805685760:
			return GetFirst();
		default:
			return base.GetFlags(a, b, c, d, e);
		}
	}

	/// <summary>
	/// Covers only the numeric fields, so the same keys return the same values as in GetFlags.
	/// </summary>
	public override double GetNumberWithFlags(string a, int b, bool c, bool d)
	{
		switch (b)
		{
		case 1489121681:
			return SavedMin;
		case 497803589:
			return Scale;
		case 2044730857:
			return Depth;
		case 653470940:
			return Total;
		case 202283055:
			return SavedMax;
		case 269704935:
			return Offset;
		case 413646354:
			return Slot;
		default:
			return base.GetNumberWithFlags(a, b, c, d);
		}
	}

	/// <summary>
	/// Calls to UpdateBounds and AppendState return null after the switch. Any other handled call
	/// returns its method's result.
	/// </summary>
	public override object Invoke(string a, int b, object[] c)
	{
		switch (b)
		{
		case 1169898256:
			UpdateBounds();
			break;
		case 1247144978:
			return GetLastLabel();
		case 1913691991:
			return GetFirst();
		case 1963026265:
			return ComputeSegmentBounds();
		case 1709261967:
			return CloneItems();
		case 1494247615:
			return JoinLabels();
		case 154603374:
			// Missing arguments become null, so with no arguments AppendState describes the null
			// string.
			AppendState((TextAccumulator)((c.Length != 0) ? c[0] : null), StringOps.ToStringValue((c.Length > 1) ? c[1] : null));
			break;
		case 932033622:
			return BuildText();
		case 845267452:
			return GetLast();
		case 543401627:
			return FirstHasStyle();
		case 835658987:
			return ComputeBounds();
		case 256454720:
			return GetFirstLabel();
		default:
			return base.Invoke(a, b, c);
		}
		return null;
	}

	/// <summary>
	/// Adds this class's twelve decoded names ahead of those added by the base class.
	/// </summary>
	public override void SetHandler(DynamicArray<string> a)
	{
		a.Add(StringDecoder2.DecodeString(1580669769));
		a.Add(StringDecoder2.DecodeString(1579444715));
		a.Add(StringDecoder2.DecodeString(1579449320));
		a.Add(StringDecoder2.DecodeString(1580483930));
		a.Add(StringDecoder2.DecodeString(1579449230));
		a.Add(StringDecoder2.DecodeString(1579449243));
		a.Add(StringDecoder2.DecodeString(1579449730));
		a.Add(StringDecoder2.DecodeString(1579449259));
		a.Add(StringDecoder2.DecodeString(1579449266));
		a.Add(StringDecoder2.DecodeString(1579448924));
		a.Add(StringDecoder2.DecodeString(1579448933));
		a.Add(StringDecoder2.DecodeString(1579448944));
		base.SetHandler(a);
	}
}
