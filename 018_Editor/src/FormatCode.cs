/// <summary>
/// Represents a document format as one byte from 0 to 91 and derives everything else from that byte
/// through parallel switch tables: a display name fetched through StringResolver, a SourceFormat
/// category and a priority byte. The static fields are the named instances, FormatCollection with
/// its enumerator yields all 92 codes in numeric order, and the To...Format methods turn
/// presentation, e-book and email codes into the editor's format enums. Equality compares the byte
/// while ordering compares priority, so sorting arranges codes by priority, not by number. Adding a
/// code means adding a case to every switch and raising the enumerator's limit of 91, or the new
/// value will throw InvalidOperationException.
/// </summary>
internal struct FormatCode : System.IEquatable<FormatCode>, System.IComparable<FormatCode>
{
	/// <summary>
	/// The only state; every method switches on it, and default(FormatCode) holds 0, which equals
	/// Unknown.
	/// </summary>
	private readonly byte code;

	/// <summary>
	/// Private, so values come only from the static fields below and from the enumerator, which
	/// casts its running index.
	/// </summary>
	private FormatCode(byte value)
	{
		code = value;
	}

	/// <summary>
	/// Maps each code from 0 to 91 to a string looked up through StringResolver by a fixed id, and
	/// throws InvalidOperationException for any other byte. The To...Format methods embed this name
	/// in their messages, so for a code outside 0 to 91 they throw InvalidOperationException from
	/// here instead of their own NotSupportedException.
	/// </summary>
	public string GetFormatName()
	{
		switch (code)
		{
		case 0:
			return StringResolver.GetString(-1069195195);
		case 1:
			return StringResolver.GetString(-1069195177);
		case 2:
			return StringResolver.GetString(-1069195165);
		case 3:
			return StringResolver.GetString(-1069195143);
		case 4:
			return StringResolver.GetString(-1069195249);
		case 5:
			return StringResolver.GetString(-1069195259);
		case 6:
			return StringResolver.GetString(-1069195245);
		case 7:
			return StringResolver.GetString(-1069195232);
		case 8:
			return StringResolver.GetString(-1069195203);
		case 9:
			return StringResolver.GetString(-1069194294);
		case 10:
			return StringResolver.GetString(-1069194297);
		case 11:
			return StringResolver.GetString(-1069194276);
		case 12:
			return StringResolver.GetString(-1069194258);
		case 13:
			return StringResolver.GetString(-1069194252);
		case 14:
			return StringResolver.GetString(-1069194338);
		case 15:
			return StringResolver.GetString(-1069194308);
		case 16:
			return StringResolver.GetString(-1069194422);
		case 17:
			return StringResolver.GetString(-1069194427);
		case 18:
			return StringResolver.GetString(-1069194413);
		case 19:
			return StringResolver.GetString(-1069194391);
		case 20:
			return StringResolver.GetString(-1069194373);
		case 21:
			return StringResolver.GetString(-1069194378);
		case 22:
			return StringResolver.GetString(-1069194495);
		case 23:
			return StringResolver.GetString(-1069194468);
		case 24:
			return StringResolver.GetString(-1069194454);
		case 25:
			return StringResolver.GetString(-1069194464);
		case 26:
			return StringResolver.GetString(-1069194435);
		case 27:
			return StringResolver.GetString(-1069194550);
		case 28:
			return StringResolver.GetString(-1069194553);
		case 29:
			return StringResolver.GetString(-1069194532);
		case 30:
			return StringResolver.GetString(-1069194519);
		case 31:
			return StringResolver.GetString(-1069194522);
		case 32:
			return StringResolver.GetString(-1069194614);
		case 33:
			return StringResolver.GetString(-1069194624);
		case 34:
			return StringResolver.GetString(-1069194594);
		case 35:
			return StringResolver.GetString(-1069194581);
		case 36:
			return StringResolver.GetString(-1069194587);
		case 37:
			return StringResolver.GetString(-1069194571);
		case 38:
			return StringResolver.GetString(-1069194685);
		case 39:
			return StringResolver.GetString(-1069194663);
		case 40:
			return StringResolver.GetString(-1069194665);
		case 41:
			return StringResolver.GetString(-1069194643);
		case 42:
			return StringResolver.GetString(-1069194631);
		case 43:
			return StringResolver.GetString(-1069194633);
		case 44:
			return StringResolver.GetString(-1069194739);
		case 45:
			return StringResolver.GetString(-1069194725);
		case 46:
			return StringResolver.GetString(-1069194736);
		case 47:
			return StringResolver.GetString(-1069194707);
		case 48:
			return StringResolver.GetString(-1069194694);
		case 49:
			return StringResolver.GetString(-1069194697);
		case 50:
			return StringResolver.GetString(-1069193780);
		case 51:
			return StringResolver.GetString(-1069193767);
		case 52:
			return StringResolver.GetString(-1069193769);
		case 53:
			return StringResolver.GetString(-1069193748);
		case 54:
			return StringResolver.GetString(-1069193734);
		case 55:
			return StringResolver.GetString(-1069193744);
		case 56:
			return StringResolver.GetString(-1069193843);
		case 57:
			return StringResolver.GetString(-1069193831);
		case 58:
			return StringResolver.GetString(-1069193833);
		case 59:
			return StringResolver.GetString(-1069193812);
		case 60:
			return StringResolver.GetString(-1069193796);
		case 61:
			return StringResolver.GetString(-1069193911);
		case 62:
			return StringResolver.GetString(-1069193914);
		case 63:
			return StringResolver.GetString(-1069193901);
		case 64:
			return StringResolver.GetString(-1069193885);
		case 65:
			return StringResolver.GetString(-1069193860);
		case 66:
			return StringResolver.GetString(-1069193974);
		case 67:
			return StringResolver.GetString(-1069193984);
		case 68:
			return StringResolver.GetString(-1069193961);
		case 69:
			return StringResolver.GetString(-1069193947);
		case 70:
			return StringResolver.GetString(-1069193932);
		case 71:
			return StringResolver.GetString(-1069194022);
		case 72:
			return StringResolver.GetString(-1069194032);
		case 73:
			return StringResolver.GetString(-1069194003);
		case 74:
			return StringResolver.GetString(-1069193989);
		case 75:
			return StringResolver.GetString(-1069193999);
		case 76:
			return StringResolver.GetString(-1069194097);
		case 77:
			return StringResolver.GetString(-1069194108);
		case 78:
			return StringResolver.GetString(-1069194094);
		case 79:
			return StringResolver.GetString(-1069194065);
		case 80:
			return StringResolver.GetString(-1069194075);
		case 81:
			return StringResolver.GetString(-1069194061);
		case 82:
			return StringResolver.GetString(-1069194167);
		case 83:
			return StringResolver.GetString(-1069194170);
		case 84:
			return StringResolver.GetString(-1069194148);
		case 85:
			return StringResolver.GetString(-1069194135);
		case 86:
			return StringResolver.GetString(-1069194137);
		case 87:
			return StringResolver.GetString(-1069194115);
		case 88:
			return StringResolver.GetString(-1069194229);
		case 89:
			return StringResolver.GetString(-1069194239);
		case 90:
			return StringResolver.GetString(-1069194209);
		case 91:
			return StringResolver.GetString(-1069194220);
		default:
			throw new System.InvalidOperationException();
		}
	}

	/// <summary>
	/// Groups codes by the numeric value, not by field order: Emlx is declared last but holds 84,
	/// so it falls in the 82 to 91 Email block. Mobi and Azw3 (60, 61) return WordsEbook, while
	/// Epub (62) returns its own Epub category.
	/// </summary>
	public SourceFormat GetCategory()
	{
		switch (code)
		{
		case 0:
			return SourceFormat.NotSupported;
		case 1:
			return SourceFormat.SomeoneAspose;
		case 2:
			return SourceFormat.SomeoneAspose;
		case 3:
			return SourceFormat.NotSupported;
		case 4:
		// Codes 4 and 5 share Words with 7 to 18, and code 6 between them is NotSupported, which
		// is why the Words codes are split over two case groups.
		case 5:
			return SourceFormat.Words;
		case 6:
			return SourceFormat.NotSupported;
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
			return SourceFormat.Words;
		case 19:
			return SourceFormat.Cells;
		case 20:
		case 21:
		case 22:
			return SourceFormat.NotSupported;
		case 23:
		case 24:
		case 25:
		case 26:
		case 27:
		case 28:
		case 29:
		case 30:
		case 31:
		case 32:
		case 33:
		case 34:
		case 35:
			return SourceFormat.Cells;
		case 36:
			return SourceFormat.NotSupported;
		case 37:
			return SourceFormat.Cells;
		case 38:
			return SourceFormat.NotSupported;
		case 39:
		case 40:
			return SourceFormat.Cells;
		case 41:
		case 42:
		case 43:
		case 44:
		case 45:
		case 46:
		case 47:
		case 48:
		case 49:
		case 50:
		case 51:
		case 52:
		case 53:
			return SourceFormat.Slides;
		case 54:
		case 55:
		case 56:
		case 57:
		case 58:
		case 59:
			return SourceFormat.Text;
		case 60:
		case 61:
			return SourceFormat.WordsEbook;
		case 62:
			return SourceFormat.Epub;
		case 63:
			return SourceFormat.Text;
		case 64:
			return SourceFormat.Markdown;
		case 65:
		case 66:
			return SourceFormat.Pdf;
		case 67:
		case 68:
		case 69:
		case 70:
		case 71:
		case 72:
		case 73:
		case 74:
		case 75:
		case 76:
		case 77:
		case 78:
		case 79:
		case 80:
		case 81:
			return SourceFormat.NotSupported;
		case 82:
		case 83:
		case 84:
		case 85:
		case 86:
		case 87:
		case 88:
		case 89:
		case 90:
		case 91:
			return SourceFormat.Email;
		default:
			throw new System.InvalidOperationException();
		}
	}

	/// <summary>
	/// Gives each code the ranking byte that CompareTo uses. The values follow single codes, not
	/// categories: within Words, 7 to 10 and 15 get 10 while 11 to 14 and 16 to 18 get 15, and
	/// within Text, 54 gets 40, 55 to 57 get 20, 58 gets 30 and 59 gets 45.
	/// </summary>
	public byte GetPriority()
	{
		switch (code)
		{
		// Unknown gets 100, the largest value in the table, so in an ascending sort it comes after
		// every other code.
		case 0:
			return 100;
		case 1:
		case 2:
			return 70;
		case 3:
			return 85;
		case 4:
		case 5:
			return 10;
		case 6:
			return 95;
		case 7:
		case 8:
		case 9:
		case 10:
		case 15:
			return 10;
		case 11:
		case 12:
		case 13:
		case 14:
		case 16:
		case 17:
		case 18:
			return 15;
		case 19:
			return 10;
		// Most NotSupported codes get 95; the exceptions are 0 with 100, 3 with 85 and 73 to 80
		// with 80.
		case 20:
		case 21:
		case 22:
			return 95;
		case 23:
		case 24:
		case 25:
		case 26:
		case 27:
		case 28:
		case 29:
		case 30:
		case 31:
		case 32:
		case 33:
		case 34:
		case 35:
			return 11;
		case 36:
			return 95;
		case 37:
			return 10;
		case 38:
			return 95;
		case 39:
		case 40:
			return 15;
		case 41:
		case 42:
		case 43:
		case 44:
		case 45:
		case 46:
		case 47:
		case 48:
		case 49:
		case 50:
		case 51:
		case 52:
		case 53:
			return 12;
		case 54:
			return 40;
		case 55:
		case 56:
		case 57:
			return 20;
		case 58:
			return 30;
		case 59:
			return 45;
		case 60:
		case 61:
			return 16;
		case 62:
			return 10;
		case 63:
			return 50;
		case 64:
			return 25;
		case 65:
		case 66:
			return 10;
		case 67:
		case 68:
		case 69:
		case 70:
		case 71:
		case 72:
			return 95;
		case 73:
		case 74:
		case 75:
		case 76:
		case 77:
		case 78:
		case 79:
		case 80:
			return 80;
		case 81:
			return 95;
		case 82:
		case 83:
		case 84:
		case 85:
		case 86:
		case 87:
		case 88:
		case 89:
		case 90:
		case 91:
			return 20;
		default:
			throw new System.InvalidOperationException();
		}
	}

	/// <summary>
	/// Compares the raw byte only, so two codes with the same priority are unequal here even though
	/// CompareTo returns 0 for them.
	/// </summary>
	public bool Equals(FormatCode other)
	{
		return code == other.code;
	}

	public static bool operator ==(FormatCode left, FormatCode right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(FormatCode left, FormatCode right)
	{
		return !left.Equals(right);
	}

	/// <summary>
	/// Checks the twelve presentation fields in turn and maps each to the PresentationFormats
	/// member of the same name. OtherPresentation (52) is in the Slides category but is not among
	/// them, so it reaches the NotSupportedException like any code outside the presentation group.
	/// </summary>
	public GalnoRas.Editor.Formats.PresentationFormats ToPresentationFormat()
	{
		if (this == Ppt95)
		{
			return GalnoRas.Editor.Formats.PresentationFormats.Ppt95;
		}
		if (this == Ppt)
		{
			return GalnoRas.Editor.Formats.PresentationFormats.Ppt;
		}
		if (this == Pps)
		{
			return GalnoRas.Editor.Formats.PresentationFormats.Pps;
		}
		if (this == Pot)
		{
			return GalnoRas.Editor.Formats.PresentationFormats.Pot;
		}
		if (this == Pptx)
		{
			return GalnoRas.Editor.Formats.PresentationFormats.Pptx;
		}
		if (this == Ppsx)
		{
			return GalnoRas.Editor.Formats.PresentationFormats.Ppsx;
		}
		if (this == Potx)
		{
			return GalnoRas.Editor.Formats.PresentationFormats.Potx;
		}
		if (this == Pptm)
		{
			return GalnoRas.Editor.Formats.PresentationFormats.Pptm;
		}
		if (this == Ppsm)
		{
			return GalnoRas.Editor.Formats.PresentationFormats.Ppsm;
		}
		if (this == Potm)
		{
			return GalnoRas.Editor.Formats.PresentationFormats.Potm;
		}
		if (this == Odp)
		{
			return GalnoRas.Editor.Formats.PresentationFormats.Odp;
		}
		if (this == Otp)
		{
			return GalnoRas.Editor.Formats.PresentationFormats.Otp;
		}
		// The message is a resolved format string filled with GetFormatName.
		throw new System.NotSupportedException(string.Format(StringResolver.GetString(-1069194206), (object)GetFormatName()));
	}

	/// <summary>
	/// Accepts codes from two categories: Epub, which has the Epub category, and Mobi and Azw3,
	/// which have WordsEbook. Every other code throws NotSupportedException.
	/// </summary>
	public GalnoRas.Editor.Formats.EBookFormats ToEBookFormat()
	{
		if (this == Epub)
		{
			return GalnoRas.Editor.Formats.EBookFormats.Epub;
		}
		if (this == Mobi)
		{
			return GalnoRas.Editor.Formats.EBookFormats.Mobi;
		}
		if (this == Azw3)
		{
			return GalnoRas.Editor.Formats.EBookFormats.Azw3;
		}
		// Uses the same message id as ToEmailFormat.
		throw new System.NotSupportedException(string.Format(StringResolver.GetString(-1069193238), (object)GetFormatName()));
	}

	/// <summary>
	/// Covers all ten Email codes, 82 to 91, so any code whose GetCategory is Email converts
	/// without throwing.
	/// </summary>
	public GalnoRas.Editor.Formats.EmailFormats ToEmailFormat()
	{
		if (this == Tnef)
		{
			return GalnoRas.Editor.Formats.EmailFormats.Tnef;
		}
		if (this == Eml)
		{
			return GalnoRas.Editor.Formats.EmailFormats.Eml;
		}
		if (this == Msg)
		{
			return GalnoRas.Editor.Formats.EmailFormats.Msg;
		}
		if (this == Mhtml)
		{
			return GalnoRas.Editor.Formats.EmailFormats.Mhtml;
		}
		if (this == Ics)
		{
			return GalnoRas.Editor.Formats.EmailFormats.Ics;
		}
		if (this == Vcf)
		{
			return GalnoRas.Editor.Formats.EmailFormats.Vcf;
		}
		if (this == Pst)
		{
			return GalnoRas.Editor.Formats.EmailFormats.Pst;
		}
		if (this == Mbox)
		{
			return GalnoRas.Editor.Formats.EmailFormats.Mbox;
		}
		if (this == Oft)
		{
			return GalnoRas.Editor.Formats.EmailFormats.Oft;
		}
		if (this == Emlx)
		{
			return GalnoRas.Editor.Formats.EmailFormats.Emlx;
		}
		throw new System.NotSupportedException(string.Format(StringResolver.GetString(-1069193238), (object)GetFormatName()));
	}

	/// <summary>
	/// Orders by GetPriority alone. Example: Pptx (45) has priority 12 and Text1 (54) has 40, so
	/// Pptx.CompareTo(Text1) is negative. Epub (62) and FixedLayout1 (65) both have 10, so they
	/// compare as 0 although == returns false.
	/// </summary>
	public int CompareTo(FormatCode other)
	{
		return GetPriority().CompareTo(other.GetPriority());
	}

	/// <summary>
	/// Each field wraps a distinct byte, and together the fields cover every code from 0 to 91.
	/// </summary>
	internal static readonly FormatCode Unknown = new FormatCode(0);

	internal static readonly FormatCode Other1 = new FormatCode(1);

	internal static readonly FormatCode Other2 = new FormatCode(2);

	internal static readonly FormatCode Unsupported1 = new FormatCode(3);

	internal static readonly FormatCode WordProcessing1 = new FormatCode(4);

	internal static readonly FormatCode WordProcessing2 = new FormatCode(5);

	internal static readonly FormatCode Unsupported2 = new FormatCode(6);

	internal static readonly FormatCode WordProcessing3 = new FormatCode(7);

	internal static readonly FormatCode WordProcessing4 = new FormatCode(8);

	internal static readonly FormatCode WordProcessing5 = new FormatCode(9);

	internal static readonly FormatCode WordProcessing6 = new FormatCode(10);

	internal static readonly FormatCode WordProcessing7 = new FormatCode(11);

	internal static readonly FormatCode WordProcessing8 = new FormatCode(12);

	internal static readonly FormatCode WordProcessing9 = new FormatCode(13);

	internal static readonly FormatCode WordProcessing10 = new FormatCode(14);

	internal static readonly FormatCode WordProcessing11 = new FormatCode(15);

	internal static readonly FormatCode WordProcessing12 = new FormatCode(16);

	internal static readonly FormatCode WordProcessing13 = new FormatCode(17);

	internal static readonly FormatCode WordProcessing14 = new FormatCode(18);

	internal static readonly FormatCode Spreadsheet1 = new FormatCode(19);

	internal static readonly FormatCode Unsupported3 = new FormatCode(20);

	internal static readonly FormatCode Unsupported4 = new FormatCode(21);

	internal static readonly FormatCode Unsupported5 = new FormatCode(22);

	internal static readonly FormatCode Spreadsheet2 = new FormatCode(23);

	internal static readonly FormatCode Spreadsheet3 = new FormatCode(24);

	internal static readonly FormatCode Spreadsheet4 = new FormatCode(25);

	internal static readonly FormatCode Spreadsheet5 = new FormatCode(26);

	internal static readonly FormatCode Spreadsheet6 = new FormatCode(27);

	internal static readonly FormatCode Spreadsheet7 = new FormatCode(28);

	internal static readonly FormatCode Spreadsheet8 = new FormatCode(29);

	internal static readonly FormatCode Spreadsheet9 = new FormatCode(30);

	internal static readonly FormatCode Spreadsheet10 = new FormatCode(31);

	internal static readonly FormatCode Spreadsheet11 = new FormatCode(32);

	internal static readonly FormatCode Spreadsheet12 = new FormatCode(33);

	internal static readonly FormatCode Spreadsheet13 = new FormatCode(34);

	internal static readonly FormatCode Spreadsheet14 = new FormatCode(35);

	internal static readonly FormatCode Unsupported6 = new FormatCode(36);

	internal static readonly FormatCode Spreadsheet15 = new FormatCode(37);

	internal static readonly FormatCode Unsupported7 = new FormatCode(38);

	internal static readonly FormatCode Spreadsheet16 = new FormatCode(39);

	internal static readonly FormatCode Spreadsheet17 = new FormatCode(40);

	internal static readonly FormatCode Ppt95 = new FormatCode(41);

	internal static readonly FormatCode Ppt = new FormatCode(42);

	internal static readonly FormatCode Pps = new FormatCode(43);

	internal static readonly FormatCode Pot = new FormatCode(44);

	internal static readonly FormatCode Pptx = new FormatCode(45);

	internal static readonly FormatCode Pptm = new FormatCode(46);

	internal static readonly FormatCode Ppsx = new FormatCode(47);

	internal static readonly FormatCode Ppsm = new FormatCode(48);

	internal static readonly FormatCode Potx = new FormatCode(49);

	internal static readonly FormatCode Potm = new FormatCode(50);

	internal static readonly FormatCode Odp = new FormatCode(51);

	internal static readonly FormatCode OtherPresentation = new FormatCode(52);

	internal static readonly FormatCode Otp = new FormatCode(53);

	internal static readonly FormatCode Text1 = new FormatCode(54);

	internal static readonly FormatCode Text2 = new FormatCode(55);

	internal static readonly FormatCode Text3 = new FormatCode(56);

	internal static readonly FormatCode Text4 = new FormatCode(57);

	internal static readonly FormatCode Text5 = new FormatCode(58);

	internal static readonly FormatCode Text6 = new FormatCode(59);

	internal static readonly FormatCode Mobi = new FormatCode(60);

	internal static readonly FormatCode Azw3 = new FormatCode(61);

	internal static readonly FormatCode Epub = new FormatCode(62);

	internal static readonly FormatCode Text7 = new FormatCode(63);

	internal static readonly FormatCode Markdown = new FormatCode(64);

	internal static readonly FormatCode FixedLayout1 = new FormatCode(65);

	internal static readonly FormatCode FixedLayout2 = new FormatCode(66);

	internal static readonly FormatCode Unsupported8 = new FormatCode(67);

	internal static readonly FormatCode Unsupported9 = new FormatCode(68);

	internal static readonly FormatCode Unsupported10 = new FormatCode(69);

	internal static readonly FormatCode Unsupported11 = new FormatCode(70);

	internal static readonly FormatCode Unsupported12 = new FormatCode(71);

	internal static readonly FormatCode Unsupported13 = new FormatCode(72);

	internal static readonly FormatCode Unsupported14 = new FormatCode(73);

	internal static readonly FormatCode Unsupported15 = new FormatCode(74);

	internal static readonly FormatCode Unsupported16 = new FormatCode(75);

	internal static readonly FormatCode Unsupported17 = new FormatCode(76);

	internal static readonly FormatCode Unsupported18 = new FormatCode(77);

	internal static readonly FormatCode Unsupported19 = new FormatCode(78);

	internal static readonly FormatCode Unsupported20 = new FormatCode(79);

	internal static readonly FormatCode Unsupported21 = new FormatCode(80);

	internal static readonly FormatCode Unsupported22 = new FormatCode(81);

	internal static readonly FormatCode Tnef = new FormatCode(82);

	internal static readonly FormatCode Eml = new FormatCode(83);

	/// <summary>
	/// Msg is 85 and Emlx, declared below, is 84. The switches match numbers, so moving a field
	/// declaration does not change its name, category or priority.
	/// </summary>
	internal static readonly FormatCode Msg = new FormatCode(85);

	internal static readonly FormatCode Mhtml = new FormatCode(86);

	internal static readonly FormatCode Ics = new FormatCode(87);

	internal static readonly FormatCode Vcf = new FormatCode(88);

	internal static readonly FormatCode Pst = new FormatCode(89);

	internal static readonly FormatCode Mbox = new FormatCode(90);

	internal static readonly FormatCode Oft = new FormatCode(91);

	internal static readonly FormatCode Emlx = new FormatCode(84);

	/// <summary>
	/// Shared and stateless; each GetEnumerator call returns a fresh FormatEnumerator, so separate
	/// or nested foreach loops over it do not interfere.
	/// </summary>
	public static readonly FormatCode.FormatCollection AllFormats = new FormatCode.FormatCollection();

	public sealed class FormatCollection : System.Collections.Generic.IEnumerable<FormatCode>, System.Collections.IEnumerable
	{
		public System.Collections.Generic.IEnumerator<FormatCode> GetEnumerator()
		{
			return new FormatCode.FormatEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>
	/// Walks the codes with a plain int index that starts at -1 and builds a new FormatCode from it
	/// on each Current read.
	/// </summary>
	private sealed class FormatEnumerator : System.Collections.Generic.IEnumerator<FormatCode>, System.IDisposable, System.Collections.IEnumerator
	{
		private int index = -1;

		public void Dispose()
		{
		}

		/// <summary>
		/// Stops once index reaches 91, so this enumerator yields codes 0 to 91. It also
		/// resets itself to -1 after the last item, so the same instance can be enumerated again
		/// without calling Reset.
		/// </summary>
		public bool MoveNext()
		{
			if (index == 91)
			{
				index = -1;
				return false;
			}
			index++;
			return true;
		}

		public void Reset()
		{
			index = -1;
		}

		/// <summary>
		/// Casts index to byte without a bounds check. Read before the first MoveNext, index is -1,
		/// which in C#'s default unchecked context becomes 255, a code that every switch above
		/// rejects.
		/// </summary>
		public FormatCode Current
		{
			get
			{
				return new FormatCode((byte)index);
			}
		}

		object System.Collections.IEnumerator.Current
		{
			get
			{
				return new FormatCode((byte)index);
			}
		}
	}
}
