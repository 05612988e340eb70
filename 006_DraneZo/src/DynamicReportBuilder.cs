/*
 * Builds up a text fragment in the public Text field. FormatPair wraps a name and a value between
 * fixed decoded markers, and each Append method adds one such piece to Text. DescribeError then
 * places Text between a leading pair and several trailing pairs chosen by the strategy, and passes
 * the result through WrapSection. The same operations can be reached by number through the dynamic
 * member overrides: GetFlags returns bindings, Invoke runs the matching method, and dispid
 * 675245308 reads or writes Text directly.
 */
using System;

internal sealed class DynamicReportBuilder : DynamicMemberBase
{
	public string Text;

	public DynamicReportBuilder()
	{
		// Starts Text as an empty string, so the first Append concatenates onto it rather than
		// onto null.
		Reset(this);
	}

	protected static void Reset(DynamicReportBuilder builder)
	{
		builder.Text = string.Empty;
	}

	public void AppendTitle(string str)
	{
		Text = StringOps.Concat(Text, FormatPair(str, StringDecoder2.GetString(1579363554)));
	}

	public void AppendSubtitle(string str)
	{
		Text = StringOps.Concat(Text, FormatPair(str, StringDecoder2.GetString(1579363506)));
	}

	public void AppendBlankLine()
	{
		Text = StringOps.Concat(Text, FormatPair(StringDecoder2.GetString(1579364210), StringDecoder2.GetString(1579364126)));
	}

	public void AppendSeparator()
	{
		Text = StringOps.Concat(Text, FormatPair(StringDecoder2.GetString(1579364331), StringDecoder2.GetString(1579364340)));
	}

	/// <summary>
	/// The padding number becomes a string placed between two fixed pieces, and that whole string
	/// is the name part of the pair. For padding 3 the name is the first piece, then "3", then the
	/// second piece.
	/// </summary>
	public void AppendStartIndex(int padding)
	{
		Text = StringOps.Concat(Text, FormatPair(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579363910), StringOps.AsString(padding)), StringDecoder2.GetString(1580669796)), StringDecoder2.GetString(1579363923)));
	}

	public void AppendEndIndex(int padding)
	{
		Text = StringOps.Concat(Text, FormatPair(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579363875), StringOps.AsString(padding)), StringDecoder2.GetString(1580669796)), StringDecoder2.GetString(1579364044)));
	}

	/// <summary>
	/// Unlike the other Append methods, this one does not go through FormatPair. outputType appears
	/// twice, with three fixed pieces around and between its copies, and the last piece is the same
	/// closing string that FormatPair uses.
	/// </summary>
	public void AppendOutputType(string outputType)
	{
		Text = StringOps.Concat(Text, StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579363996), outputType), StringDecoder2.GetString(1579364001)), outputType), StringDecoder2.GetString(1579440918)));
	}

	/// <summary>
	/// Joins the start marker, className, the middle marker, propertyName and the closing marker in
	/// that order, and leaves Text unchanged.
	/// </summary>
	public string FormatPair(string className, string propertyName)
	{
		string start = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579362629), className), StringDecoder2.GetString(1579362670));
		return StringOps.Concat(StringOps.Concat(start, propertyName), StringDecoder2.GetString(1579440918));
	}

	/// <summary>
	/// Builds a fixed header, appends pdfStatement unchanged, then adds two fixed pairs and a
	/// closing piece. Text is neither read nor changed here.
	/// </summary>
	public string WrapSection(string pdfStatement)
	{
		string header = StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579362676), StringDecoder2.GetString(1579362612)), StringDecoder2.GetString(1579362689)), StringDecoder2.GetString(1579362424));
		string body = StringOps.Concat(header, pdfStatement);
		body = StringOps.Concat(body, FormatPair(StringDecoder2.GetString(1580714441), StringDecoder2.GetString(1580714448)));
		body = StringOps.Concat(body, FormatPair(StringDecoder2.GetString(1580715001), StringDecoder2.GetString(1580714881)));
		return StringOps.Concat(body, StringDecoder2.GetString(1579362361));
	}

	/// <summary>
	/// Identity 1 and identity 2 share one layout. Identity 5 has its own leading pair and six
	/// trailing pairs. Any other identity throws, using the strategy's description. In both layouts
	/// the accumulated Text comes right after the leading pair.
	/// </summary>
	public string DescribeError(Strategy fontType)
	{
		switch (fontType.Identity)
		{
		case 1:
		case 2:
		{
			string mapsfields = null;
			// This is a reference comparison, so a different Strategy object with the same
			// identity still gets the second string.
			mapsfields = (ReferenceEquals(fontType, Strategy.Extended) ? StringDecoder2.GetString(1579362510) : StringDecoder2.GetString(1579362547));
			string content = StringOps.Concat(FormatPair(StringDecoder2.GetString(1579363138), mapsfields), Text);
			content = StringOps.Concat(content, FormatPair(StringDecoder2.GetString(1579363179), StringDecoder2.GetString(1580910198)));
			content = StringOps.Concat(content, FormatPair(StringDecoder2.GetString(1579363084), StringDecoder2.GetString(1579363099)));
			content = StringOps.Concat(content, FormatPair(StringDecoder2.GetString(1579363310), StringDecoder2.GetString(1579363314)));
			return WrapSection(content);
		}
		case 5:
		{
			string content = StringOps.Concat(FormatPair(StringDecoder2.GetString(1580726991), StringDecoder2.GetString(1580726998)), Text);
			content = StringOps.Concat(content, FormatPair(StringDecoder2.GetString(1580713104), StringDecoder2.GetString(1580713146)));
			content = StringOps.Concat(content, FormatPair(StringDecoder2.GetString(1580713222), StringDecoder2.GetString(1580713263)));
			content = StringOps.Concat(content, FormatPair(StringDecoder2.GetString(1580712343), StringDecoder2.GetString(1580712382)));
			content = StringOps.Concat(content, FormatPair(StringDecoder2.GetString(1580715820), StringDecoder2.GetString(1580715824)));
			content = StringOps.Concat(content, FormatPair(StringDecoder2.GetString(1580713053), StringDecoder2.GetString(1580713063)));
			content = StringOps.Concat(content, FormatPair(StringDecoder2.GetString(1579362910), StringDecoder2.GetString(1580910198)));
			return WrapSection(content);
		}
		default:
			throw (Exception)WrappedException.Unwrap(StringOps.Concat(TextEscaper.DescribeValue(fontType), StringDecoder2.GetString(1581230329)));
		}
	}

	/// <summary>
	/// Only dispid 675245308 is handled here: it stores the value as a string in Text. Other ids go
	/// to the base class, and the incoming value is returned unchanged.
	/// </summary>
	public override object SetFlags(string name, int dispid, object value, bool flag)
	{
		if (dispid == 675245308)
		{
			Text = StringOps.AsString(value);
			return value;
		}
		return base.SetFlags(name, dispid, value, flag);
	}

	/// <summary>
	/// Each known method id returns a binding that holds this instance, a decoded name and the same
	/// id, so a later call routes back to Invoke. Id 675245308 returns Text itself.
	/// </summary>
	public override object GetFlags(string name, int dispid, bool flag1, bool flag2, bool flag3)
	{
		switch (dispid)
		{
		case 891567758:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579362850), 891567758);
		case 867988380:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579362866), 867988380);
		case 675245308:
			return Text;
		default:
			switch (dispid)
			{
			case 2026787564:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579362941), 2026787564);
			case 1864099074:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579362830), 1864099074);
			case 1327801767:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579363010), 1327801767);
			case 1955600466:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579363052), 1955600466);
			case 1668441917:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579363065), 1668441917);
			case 1028220678:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579362952), 1028220678);
			default:
				return base.GetFlags(name, dispid, flag1, flag2, flag3);
			case 37739199:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579362840), 37739199);
			case 589990625:
				return new TargetMethodBinding(this, StringDecoder2.GetString(1579400993), 589990625);
			}
		}
	}

	/// <summary>
	/// Arguments are read from args by position without a count check. Methods that only append
	/// return null, while WrapSection, FormatPair and DescribeError return their strings.
	/// </summary>
	public override object Invoke(string interfaceName, int dispid, object[] args)
	{
		switch (dispid)
		{
		case 891567758:
			AppendEndIndex(StringOps.AsInt(args[0]));
			break;
		case 867988380:
			AppendStartIndex(StringOps.AsInt(args[0]));
			break;
		case 1028220678:
			AppendTitle(StringOps.AsString(args[0]));
			break;
		default:
			return base.Invoke(interfaceName, dispid, args);
		case 2026787564:
			return WrapSection(StringOps.AsString(args[0]));
		case 1864099074:
			return FormatPair(StringOps.AsString(args[0]), StringOps.AsString(args[1]));
		case 1327801767:
			AppendSeparator();
			break;
		case 1955600466:
			AppendBlankLine();
			break;
		case 1668441917:
			AppendSubtitle(StringOps.AsString(args[0]));
			break;
		case 37739199:
			AppendOutputType(StringOps.AsString(args[0]));
			break;
		case 589990625:
			return DescribeError((Strategy)args[0]);
		}
		return null;
	}

	/// <summary>
	/// Adds one decoded name to the handler list before the base class adds its own.
	/// </summary>
	public override void SetHandler(DynamicArray<string> handler)
	{
		handler.Add(StringDecoder2.GetString(1579362964));
		base.SetHandler(handler);
	}
}
