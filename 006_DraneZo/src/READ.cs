/*
 * Collects several unrelated internal helpers. DateFormatter expands date templates:
 * ExpandTemplate scans for a marker, passes the single character after each marker to FormatToken,
 * and FormatToken maps that token to a piece of the TimeStamp's date value using lazily built
 * shared lookup tables. The other types are small adapters and value holders: a PDF signature
 * dictionary builder, encryption settings that map one enum to another by member name, a CSS
 * percentage parser, a member-access expression node, a binary entry-list reader and a counter
 * label formatter.
 */
using System;
using System.Collections.Generic;

internal sealed class DateFormatter : MemberAccessor
{
	/// <summary>
	/// Seven entries indexed by the converted day-of-week value from ValueConverter2.cpzl, so that
	/// value must fall in 0–6.
	/// </summary>
	public static ElementList3<string> FullDayNames;

	public static ElementList3<string> ShortDayNames;

	/// <summary>
	/// Twelve entries indexed by Month - 1, so January (1) reads slot 0 and December (12) reads
	/// slot 11.
	/// </summary>
	public static ElementList3<string> FullMonthNames;

	/// <summary>
	/// The fifth entry uses the same lookup as FullMonthNames' fifth entry, so both tables give one
	/// string for that month.
	/// </summary>
	public static ElementList3<string> ShortMonthNames;

	/// <summary>
	/// Fills all four name tables once per type, before FormatToken or ExpandTemplate can index
	/// them.
	/// </summary>
	static DateFormatter()
	{
		FullDayNames = new ElementList3<string>(new string[7] { StringTable5.Lookup(-843809286), StringTable5.Lookup(-843809408), StringTable5.Lookup(-843809386), StringTable5.Lookup(-843809380), StringTable5.Lookup(-843809374), StringTable5.Lookup(-843809368), StringTable5.Lookup(-843809346) });
		ShortDayNames = new ElementList3<string>(new string[7] { StringTable5.Lookup(-843910002), StringTable5.Lookup(-843909999), StringTable5.Lookup(-843909980), StringTable5.Lookup(-843909962), StringTable5.Lookup(-843909818), StringTable5.Lookup(-843909801), StringTable5.Lookup(-843909798) });
		FullMonthNames = new ElementList3<string>(new string[12]
		{
			StringTable5.Lookup(-844183969), StringTable5.Lookup(-844183963), StringTable5.Lookup(-844183957), StringTable5.Lookup(-844183951), StringTable5.Lookup(-844184057), StringTable5.Lookup(-844184051), StringTable5.Lookup(-844184045), StringTable5.Lookup(-844184039), StringTable5.Lookup(-844184017), StringTable5.Lookup(-844184011),
			StringTable5.Lookup(-844184005), StringTable5.Lookup(-844183871)
		});
		ShortMonthNames = new ElementList3<string>(new string[12]
		{
			StringTable5.Lookup(-844183704), StringTable5.Lookup(-844183686), StringTable5.Lookup(-844183797), StringTable5.Lookup(-844183777), StringTable5.Lookup(-844184057), StringTable5.Lookup(-844183773), StringTable5.Lookup(-844183768), StringTable5.Lookup(-844183747), StringTable5.Lookup(-844183616), StringTable5.Lookup(-844183600),
			StringTable5.Lookup(-844183582), StringTable5.Lookup(-844183565)
		});
	}

	public DateFormatter()
	{
		OnInitialized(this);
	}

	protected static void OnInitialized(DateFormatter formatter)
	{
	}

	/// <summary>
	/// Maps a one-character token to text for the stamp; a null token, or one not in the table,
	/// falls through and throws ngn with a message built around the token.
	/// </summary>
	public static string FormatToken(TimeStamp timeStamp, string token)
	{
		string text = token;
		// The token-to-case table is built on the first call and cached in the shared
		// WidthTables.adwt field, so later calls only do a dictionary lookup.
		if (WidthTables.adwt == null)
		{
			Dictionary<string, int> dictionary = new Dictionary<string, int>(29)
			{
				{
					StringTable5.Lookup(-844751658),
					0
				},
				{
					StringTable5.Lookup(-844735328),
					1
				},
				{
					StringTable5.Lookup(-844735383),
					2
				},
				{
					StringTable5.Lookup(-844881923),
					3
				},
				{
					StringTable5.Lookup(-844728932),
					4
				},
				{
					StringTable5.Lookup(-844882035),
					5
				},
				{
					StringTable5.Lookup(-844881987),
					6
				},
				{
					StringTable5.Lookup(-844714477),
					7
				},
				{
					StringTable5.Lookup(-844883875),
					8
				},
				{
					StringTable5.Lookup(-844883867),
					9
				},
				{
					StringTable5.Lookup(-844883955),
					10
				},
				{
					StringTable5.Lookup(-844883722),
					11
				},
				{
					StringTable5.Lookup(-844883714),
					12
				},
				{
					StringTable5.Lookup(-844883834),
					13
				},
				{
					StringTable5.Lookup(-844752831),
					14
				},
				{
					StringTable5.Lookup(-844726521),
					15
				},
				{
					StringTable5.Lookup(-844882019),
					16
				},
				{
					StringTable5.Lookup(-844751692),
					17
				},
				{
					StringTable5.Lookup(-844737606),
					18
				},
				{
					StringTable5.Lookup(-844715329),
					19
				},
				{
					StringTable5.Lookup(-844752823),
					20
				},
				{
					StringTable5.Lookup(-844752808),
					21
				},
				{
					StringTable5.Lookup(-844730138),
					22
				},
				{
					StringTable5.Lookup(-844728657),
					23
				},
				{
					StringTable5.Lookup(-844883802),
					24
				},
				{
					StringTable5.Lookup(-844727583),
					25
				},
				{
					StringTable5.Lookup(-844723039),
					26
				},
				{
					StringTable5.Lookup(-844726934),
					27
				},
				{
					StringTable5.Lookup(-844726311),
					28
				}
			};
			WidthTables.adwt = dictionary;
		}
		if (text != null && WidthTables.adwt.TryGetValue(text, out var value))
		{
			switch (value)
			{
			// Key 0 is the same lookup as the marker that ExpandTemplate scans for, so this case
			// returns the marker text itself.
			case 0:
				return StringTable5.Lookup(-844751658);
			case 1:
				return ShortDayNames[ValueConverter2.cpzl(timeStamp.bnye.DayOfWeek)];
			case 2:
				return ShortMonthNames[timeStamp.bnye.Month - 1];
			// Year / 100 truncates, so year 2024 gives 20.
			case 3:
				return lcg.crqz(ObjectFormatter.ggpu(timeStamp.bnye.Year / 100), StringTable5.Lookup(-844755877), 2);
			case 4:
				return ExpandTemplate(timeStamp, StringTable5.Lookup(-843909781));
			case 5:
				return ExpandTemplate(timeStamp, StringTable5.Lookup(-843909764));
			case 6:
				return lcg.crqz(ObjectFormatter.ggpu(timeStamp.bnye.Minute), StringTable5.Lookup(-844755877), 2);
			case 7:
				return ExpandTemplate(timeStamp, StringTable5.Lookup(-843909875));
			case 8:
				return lcg.crqz(ObjectFormatter.ggpu(timeStamp.bnye.Second), StringTable5.Lookup(-844755877), 2);
			case 9:
				return ExpandTemplate(timeStamp, StringTable5.Lookup(-843909871));
			case 10:
				return ObjectFormatter.ggpu(timeStamp.bnye.Year);
			case 11:
				return FullDayNames[ValueConverter2.cpzl(timeStamp.bnye.DayOfWeek)];
			case 12:
				return lcg.crqz(ObjectFormatter.ggpu(timeStamp.bnye.Day), StringTable5.Lookup(-844755877), 2);
			case 13:
				return ObjectFormatter.ggpu(timeStamp.bnye.Day);
			case 14:
			case 15:
				return FullMonthNames[timeStamp.bnye.Month - 1];
			case 16:
			case 17:
				// Keys 16 and 17 share this code; only the token that equals key 16's string gets
				// the -844755877 argument, which the other two-digit fields also use, while key 17
				// gets the -844756260 argument.
				return lcg.crqz(ObjectFormatter.ggpu(timeStamp.bnye.Hour), (!(token == StringTable5.Lookup(-844882019))) ? StringTable5.Lookup(-844756260) : StringTable5.Lookup(-844755877), 2);
			case 18:
			case 19:
			{
				// Converts the 24-hour value to a 1–12 clock: hour 0 gives 0 and becomes 12, hour
				// 13 gives 1, and hour 12 gives 0 and becomes 12.
				int num = timeStamp.bnye.Hour % 12;
				// Key 18's token gets the -844755877 argument and key 19's token gets the
				// -844756260 one, in the same way as cases 16 and 17.
				return lcg.crqz(ObjectFormatter.ggpu((num != 0) ? ((object)num) : ((object)12)), (!(token == StringTable5.Lookup(-844737606))) ? StringTable5.Lookup(-844756260) : StringTable5.Lookup(-844755877), 2);
			}
			case 20:
				// Month - 1 + 1 is just the month number, 1–12.
				return lcg.crqz(ObjectFormatter.ggpu(timeStamp.bnye.Month - 1 + 1), StringTable5.Lookup(-844755877), 2);
			case 21:
				return StringTable5.Lookup(-844753847);
			case 22:
				// Hours 12 through 23 take the first string and hours 0 through 11 take the
				// second.
				if (timeStamp.bnye.Hour > 11)
				{
					return StringTable5.Lookup(-844203803);
				}
				return StringTable5.Lookup(-843909854);
			case 23:
				return ExpandTemplate(timeStamp, StringTable5.Lookup(-843909847));
			case 24:
				// Converts the stamp to universal time using the machine's current time zone,
				// subtracts TimeStamp.bnyd in ticks, and divides by 10,000 ticks per millisecond
				// and then by 1,000 to get whole seconds. For example, a difference of 25,000,000
				// ticks gives 2.5, which the int cast truncates to 2.
				return ObjectFormatter.ggpu((int)((TimeZone.CurrentTimeZone.ToUniversalTime(timeStamp.bnye).Ticks - TimeStamp.bnyd) / 10000.0 / 1000.0));
			case 25:
				return StringTable5.Lookup(-844753803);
			case 26:
			{
				// A converted value of 0 is replaced by a fixed looked-up string, while 1–6 are
				// printed as numbers; case 27 prints 0 unchanged.
				int num2 = ValueConverter2.cpzl(timeStamp.bnye.DayOfWeek);
				if (num2 == 0)
				{
					return StringTable5.Lookup(-844336479);
				}
				return ObjectFormatter.ggpu(num2);
			}
			case 27:
				return ObjectFormatter.ggpu(ValueConverter2.cpzl(timeStamp.bnye.DayOfWeek));
			case 28:
				// Year % 100 keeps the last two digits, so 2024 gives 24 and 2000 gives 0.
				return lcg.crqz(ObjectFormatter.ggpu(timeStamp.bnye.Year % 100), StringTable5.Lookup(-844755877), 2);
			}
		}
		// Surrounds the unknown token with two fixed strings to form the error message.
		string text2 = ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843909689), token), StringTable5.Lookup(-843909677));
		DataBuffer data = new DataBuffer(new int[3] { 302979532, 1547539107, 1648581351 }, new object[3] { StringTable5.Lookup(-843909642), StringTable5.Lookup(-843909757), StringTable5.Lookup(-843909741) }, new int[1] { 1981972957 }, new double[1] { 101.0 });
		throw new ngn(text2, (ExceptionWrapper)null, data);
	}

	/// <summary>
	/// Copies literal text between markers and replaces each marker plus the one character after it
	/// with FormatToken's result. Because FormatToken can call back here (cases 4, 5, 7, 9 and 23),
	/// composite tokens expand through nested templates.
	/// </summary>
	public static string ExpandTemplate(TimeStamp timeStamp, string template)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		int num;
		int num2 = 0;
		// num2 is the start of the text not yet copied; after each marker the scan resumes at num
		// + 2, past the marker and its token character. For example, with the marker at index 2,
		// characters 0–1 are copied, index 3 is the token, and scanning restarts at 4.
		for (; (num = TextHelper.IndexOf(template, StringTable5.Lookup(-844751658), new Tolerance<int>(num2, true))) >= 0; num2 = num + 2)
		{
			// The length of the literal run before the marker; when the Tolerance flag is not set,
			// the copy takes the rest of the template instead.
			Tolerance<int> segment = new Tolerance<int>(num - num2, true);
			stringBuilder.Append(template, num2, segment.ctdq ? segment.ctdp : (template.Length - num2));
			stringBuilder.Append(ObjectFormatter.ggpu(FormatToken(timeStamp, TextHelper.Substring(template, num + 1, new Tolerance<int>(1, true)))));
		}
		// Appends whatever follows the last marker; a template with no marker is copied whole.
		Tolerance<int> rest = new Tolerance<int>(template.Length - num2, true);
		stringBuilder.Append(template, num2, rest.ctdq ? rest.ctdp : (template.Length - num2));
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Delegates directly to ExpandTemplate.
	/// </summary>
	public static string Format(TimeStamp timeStamp, string format)
	{
		TimeStamp stamp = timeStamp;
		string text = format;
		return ExpandTemplate(stamp, text);
	}
}
internal sealed class ElementNode4 : IBlock
{
	/// <summary>
	/// Passes a fixed looked-up string to bpjx right after the base constructor has run.
	/// </summary>
	public ElementNode4(DocumentContext5 context, IBlock parent, DataTarget target)
		: base(context, parent, target)
	{
		bpjx(StringTable5.Lookup(-845081090));
	}

	/// <summary>
	/// Writes the node in a fixed order: bpjl first, then the writer is opened with this node,
	/// followed by a named entry, the output of bpjm's result, three name/value writes, and closing
	/// calls in the reverse order of the opening ones. Reordering these calls changes the emitted
	/// sequence.
	/// </summary>
	public override void Accept(AttributeWriter writer)
	{
		bpjl(writer);
		writer.dvyu(this);
		writer.fjjm();
		writer.fjji(StringTable5.Lookup(-845089204));
		bpjm().cwqa(writer);
		writer.fjjo(StringTable5.Lookup(-845089502), bpjt().gqpn());
		bpkg(writer);
		writer.fjjo(StringTable5.Lookup(-845089540), bpjw());
		writer.fjjo(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845081484));
		writer.fjjn();
		writer.dvyv();
	}
}
internal sealed partial class SelectionOptions : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
	public sealed partial class SelectionOption : XmlElementRule
	{
		/// <summary>
		/// Five shared instances, each built from its own looked-up string.
		/// </summary>
		public static SelectionOption Primary = new SelectionOption(StringTable5.Lookup(-844214844));

		public static SelectionOption Secondary = new SelectionOption(StringTable5.Lookup(-844210078));

		public static SelectionOption Tertiary = new SelectionOption(StringTable5.Lookup(-844210174));

		public static SelectionOption Quaternary = new SelectionOption(StringTable5.Lookup(-844210141));

		public static SelectionOption Quinary = new SelectionOption(StringTable5.Lookup(-844209972));
	}
}
/// <summary>
/// A step range fixed to the bounds 0 and 100.
/// </summary>
internal sealed class PercentRange : StepRangeValue, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
	[System.Runtime.CompilerServices.SpecialName]
	public override int __nc9b4a225417e6bedd427fe7e()
	{
		return 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int GetMaximum()
	{
		return 100;
	}
}
internal sealed class ProtocolHandler2 : ParserBase2
{
	public override CommandResult ParseCore(string text)
	{
		// Drops the first eight characters and records the rest as the current name. Text shorter
		// than eight characters makes Substring throw ArgumentOutOfRangeException, and text of
		// exactly eight gives an empty name. The method always returns null.
		SetCurrentName(text.Substring(8));
		return null;
	}

	public override bool CanParse(string text)
	{
		// Accepts only text that begins with the registered prefix.
		return text.StartsWith(StringTable5.Lookup(-843777034));
	}

	internal override void Load(Dictionary<string, ParserBase2> parsers)
	{
		// Registers this handler under the same prefix that CanParse tests. Dictionary.Add throws
		// ArgumentException if that key is already present.
		parsers.Add(StringTable5.Lookup(-843777034), this);
	}
}
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal sealed class AttributeAdapter : ValueHolder4<TextAreaElement2>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetTitle()
	{
		return GetValue().Name;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetTitle(string title)
	{
		GetValue().Name = title;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetCaption()
	{
		return GetValue().Value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetCaption(string caption)
	{
		GetValue().Value = caption;
	}

	public string GetTypeName()
	{
		return GetValue().Type;
	}
}
/// <summary>
/// A visitor whose enter and exit hooks do nothing, so only Reset and the display name carry
/// behavior.
/// </summary>
internal sealed class PassThroughVisitor : ActionBase3
{
	public override string GetDisplayName()
	{
		return StringTable5.Lookup(-844728507);
	}

	public override void Reset()
	{
		cqmx(this);
	}

	public override void OnEnter(ChangeArgs args)
	{
	}

	public override void OnExit(ChangeArgs args)
	{
	}
}
internal sealed class EntryList3 : NameBase3
{
	/// <summary>
	/// A mutable struct: SetKey and SetValue change only the variable they are called on, so
	/// calling them on a copy taken from the array leaves the array element unchanged.
	/// </summary>
	public struct Entry
	{
		private PropertyKey3 key;

		private PropertyValue value;

		public PropertyKey3 GetKey()
		{
			return key;
		}

		public void SetKey(PropertyKey3 key)
		{
			this.key = key;
		}

		public PropertyValue GetValue()
		{
			return value;
		}

		public void SetValue(PropertyValue value)
		{
			this.value = value;
		}
	}

	private Entry[] entries;

	public Entry[] GetEntries()
	{
		// Returns the stored array itself, so changes made through it are seen by this list.
		return entries;
	}

	public void SetEntries(Entry[] entries)
	{
		this.entries = entries;
	}

	/// <summary>
	/// Reads key/value pairs until the reader reports its end, taking two header tables per entry:
	/// the first becomes the key and the second the value. An empty reader yields a zero-length
	/// array. A table of the wrong type makes the cast throw InvalidCastException.
	/// </summary>
	public static EntryList3 Read(BinaryDataReader2 reader)
	{
		EntryList3 entryList = new EntryList3();
		List<Entry> list = new List<Entry>();
		while (!reader.IsAtEnd())
		{
			Entry item = default(Entry);
			item.SetKey((PropertyKey3)reader.ReadHeaderTable().gabb());
			item.SetValue((PropertyValue)reader.ReadHeaderTable().gabb());
			list.Add(item);
		}
		Entry[] array = new Entry[list.Count];
		list.CopyTo(array);
		entryList.SetEntries(array);
		return entryList;
	}
}
internal sealed class DocMdpSignatureInfo : LayoutConverter
{
	private INamedValue signerName;

	private INumericValue permissions;

	/// <summary>
	/// Starts with a fixed default reason; the three-argument constructor keeps this default when
	/// the reason it is given is null or empty.
	/// </summary>
	private INamedValue reason = new PdfName(StringTable5.Lookup(-844315005));

	public DocMdpSignatureInfo()
	{
	}

	public DocMdpSignatureInfo(string signerName, DraneZo.Forms.DocMDPAccessPermissions permissions, string reason)
	{
		this.signerName = new PdfName(signerName);
		// Stores the permissions enum as its underlying integer, converted to a double.
		this.permissions = new PdfNumber(System.Convert.ToDouble((int)permissions));
		if (!string.IsNullOrEmpty(reason))
		{
			this.reason = new PdfName(reason);
		}
	}

	public INamedValue GetSignerName()
	{
		return signerName;
	}

	public void SetSignerName(INamedValue signerName)
	{
		this.signerName = signerName;
	}

	public INumericValue GetPermissions()
	{
		return permissions;
	}

	public void SetPermissions(INumericValue permissions)
	{
		this.permissions = permissions;
	}

	public INamedValue GetReason()
	{
		return reason;
	}

	public void SetReason(INamedValue reason)
	{
		this.reason = reason;
	}

	/// <summary>
	/// Builds a dictionary with exactly three entries: the signer name, the permissions number and
	/// the reason. Each stored value is cast to PdfObject, so a value of another type makes the
	/// cast throw.
	/// </summary>
	public override INamedNodeCollection Convert(INodeContainer container, IItemList3 items)
	{
		PdfDictionary dictionary = new PdfDictionary(container);
		dictionary.Add(StringTable5.Lookup(-844737472), (PdfObject)signerName);
		dictionary.Add(StringTable5.Lookup(-844735391), (PdfObject)permissions);
		dictionary.Add(StringTable5.Lookup(-844883851), (PdfObject)reason);
		return dictionary;
	}
}
internal sealed class MemberAccessNode : FragmentBase
{
	private FragmentBase expression;

	private jtj member;

	public MemberAccessNode(FragmentBase expression, jtj member)
		: base(JsxNodeKind.MemberExpression)
	{
		SetExpression(expression);
		SetMember(member);
	}

	internal FragmentBase GetExpression()
	{
		return expression;
	}

	private void SetExpression(FragmentBase expression)
	{
		this.expression = expression;
	}

	internal jtj GetMember()
	{
		return member;
	}

	private void SetMember(jtj member)
	{
		this.member = member;
	}

	private static MemberAccessNode Create(FragmentBase expression, jtj member)
	{
		FragmentBase target = expression;
		jtj name = member;
		return new MemberAccessNode(target, name);
	}

	/// <summary>
	/// Hands the object expression and the member to the enumerator as the two candidates, in that
	/// order.
	/// </summary>
	internal override Expression4 Reduce(ref NodeSequence.NodeEnumerator enumerator)
	{
		object current = GetExpression();
		return enumerator.TakeEither((Expression4)current, (Expression4)GetMember());
	}

	protected internal override object Accept(IObjectVisitor visitor)
	{
		IObjectVisitor objectVisitor = visitor;
		MemberAccessNode node = this;
		return objectVisitor.__n4ae424a11628b676cbd8c823(node);
	}

	/// <summary>
	/// Reuses this node when both arguments are reference-equal to the current parts, since the
	/// comparisons are between object references. Otherwise a new node is built, and this one is
	/// never modified.
	/// </summary>
	public MemberAccessNode Update(FragmentBase expression, jtj member)
	{
		FragmentBase newExpression = expression;
		jtj newMember = member;
		object current = GetExpression();
		if (newExpression == current)
		{
			object currentMember = GetMember();
			if (newMember == currentMember)
			{
				return this;
			}
		}
		return Create(expression, member);
	}
}
internal sealed class PdfEncryptionOptions
{
	private Aspose.Page.XPS.Presentation.Pdf.PdfEncryptionAlgorithm algorithm;

	private int keyLength;

	private string userPassword;

	private string ownerPassword;

	public PdfEncryptionOptions(string userPassword, string ownerPassword, int keyLength, Aspose.Page.XPS.Presentation.Pdf.PdfEncryptionAlgorithm algorithm)
	{
		this.userPassword = userPassword;
		this.ownerPassword = ownerPassword;
		this.keyLength = keyLength;
		this.algorithm = algorithm;
	}

	public string GetUserPassword()
	{
		return userPassword;
	}

	public void SetUserPassword(string userPassword)
	{
		this.userPassword = userPassword;
	}

	public string GetOwnerPassword()
	{
		return ownerPassword;
	}

	public void SetOwnerPassword(string ownerPassword)
	{
		this.ownerPassword = ownerPassword;
	}

	public int GetKeyLength()
	{
		return keyLength;
	}

	public void SetKeyLength(int keyLength)
	{
		this.keyLength = keyLength;
	}

	public Aspose.Page.XPS.Presentation.Pdf.PdfEncryptionAlgorithm GetAlgorithm()
	{
		return algorithm;
	}

	public void SetAlgorithm(Aspose.Page.XPS.Presentation.Pdf.PdfEncryptionAlgorithm algorithm)
	{
		this.algorithm = algorithm;
	}

	/// <summary>
	/// Maps the algorithm by its member name: Enum.GetName gives the name and Enum.Parse looks it
	/// up in the core enum. A value with no name makes Enum.Parse throw ArgumentNullException, and
	/// a name absent from the core enum makes it throw ArgumentException.
	/// </summary>
	internal PdfEncryptionSettings ToCoreOptions()
	{
		return new PdfEncryptionSettings(userPassword, ownerPassword, keyLength, (Aspose.Rendering.Pdf.PdfEncryptionAlgorithmCore)Enum.Parse(typeof(Aspose.Rendering.Pdf.PdfEncryptionAlgorithmCore), Enum.GetName(typeof(Aspose.Page.XPS.Presentation.Pdf.PdfEncryptionAlgorithm), algorithm)));
	}
}
internal sealed class PercentageCssValue : ColorValueBase
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetElementName()
	{
		return StringTable5.Lookup(-844676289);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind3 GetValueKind()
	{
		return ValueKind3.Percentage;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsInheritable()
	{
		return false;
	}

	public override CssValue GetDefaultValue()
	{
		return Registry6.Defaults.emxs;
	}

	/// <summary>
	/// Accepts only a computed value whose primitive type is 1 and whose number lies in 0–100
	/// inclusive: 100 passes, while 100.5 and -0.1 throw. When the base result is not a
	/// ComputedValue, it is returned unchanged as null.
	/// </summary>
	public override CssValue Resolve(Token4 token, ParseContext context)
	{
		ComputedValue value;
		value = base.Resolve(token, context) as ComputedValue;
		if (value != null)
		{
			if (value.PrimitiveType != 1)
			{
				throw ParseErrors.fapf(value.CSSText);
			}
			float num = value.__n46fe45048aebd2d79526922d(1);
			if (num < 0f || num > 100f)
			{
				throw ParseErrors.fapf(value.CSSText);
			}
		}
		return value;
	}
}
internal sealed class ColumnLabelFormatter : FormatterBase2
{
	/// <summary>
	/// Builds a label by repeating one symbol from the symbol list; numbers of zero or below are
	/// handed to a separate formatter instead.
	/// </summary>
	public override string ToLabel(int number, bool appendSuffix)
	{
		if (number <= 0)
		{
			return eyue().dgbm().__n5b830ae4569c5727e238a5c3(number);
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		int count = eyue().dgaz().Count;
		// Choosing the symbol with (number - 1) % count means a multiple of count uses the last
		// slot. With count 26, number 26 takes index 25 once, and number 27 takes index 0 twice.
		int index = (number - 1) % count;
		// The repeat count is num + 1. With 26 symbols, number 53 gives index 0 and num 2, so the
		// first symbol appears three times. An empty symbol list makes the division throw
		// DivideByZeroException.
		int num = (number - 1) / count;
		do
		{
			stringBuilder.Append(eyue().dgaz()[index]);
			num--;
		}
		while (num >= 0);
		// A non-empty affix goes after the symbols when appendSuffix is true and before them
		// otherwise.
		if (!string.IsNullOrEmpty(eyue().dgba()))
		{
			if (appendSuffix)
			{
				stringBuilder.Append(eyue().dgba());
			}
			else
			{
				stringBuilder.Insert(0, eyue().dgba());
			}
		}
		return stringBuilder.ToString();
	}
}
