/// <summary>
/// Groups several small internal types used by the wider engine. ScriptObjectProxy and PathRecorder
/// expose their members to a script layer by switching on an integer hash. For such a hash,
/// GetField returns either a PropertyAccessor or a field value, InvokeMethod runs the matching
/// method, and the setters write fields; any unmatched hash goes to the base MemberAccessor.
/// PathRecorder numbers the items it appends to its Items tree from a running NextIndex, and
/// ValueComparer2 orders entries by three properties. EncryptDictionaryBuilder fills an encryption
/// dictionary from a security handler, the converter classes map enum values to table strings and
/// back, and the two record classes read and write fixed binary layouts.
/// </summary>
internal sealed class ScriptObjectProxy : MemberAccessor
{
	public ScriptObjectProxy()
	{
		Initialize(this);
	}
	protected static void Initialize(ScriptObjectProxy self)
	{
	}
	public string BuildLabel()
	{
		// Folds eleven table strings left to right through ValueConverter2.cqab: the first two are
		// combined, then each result is combined with the next string, so the innermost call holds
		// the first pair.
		return ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843718177), StringTable5.Lookup(-843713875)), StringTable5.Lookup(-843711269)), StringTable5.Lookup(-843715863)), StringTable5.Lookup(-843711342)), StringTable5.Lookup(-843715907)), StringTable5.Lookup(-843715762)), StringTable5.Lookup(-843711311)), StringTable5.Lookup(-843715731)), StringTable5.Lookup(-843718362)), StringTable5.Lookup(-843711139));
	}
	/// <summary>
	/// Only hash 589990625 is handled here; it yields a PropertyAccessor carrying that same hash,
	/// which InvokeMethod below maps to BuildLabel, and any other hash goes to MemberAccessor.
	/// </summary>
	public override object GetField(string name, int hash, bool firstFlag, bool secondFlag, bool thirdFlag)
	{
		switch(hash)
		{
			case 589990625:
				return new PropertyAccessor(this, StringTable5.Lookup(-843715587), 589990625);
			default:
				break;
		}
		return base.GetField(name, hash, firstFlag, secondFlag, thirdFlag);
	}
	public override object InvokeMethod(string name, int hash, object[] arguments)
	{
		switch(hash)
		{
			case 589990625:
				return BuildLabel();
			default:
				break;
		}
		return base.InvokeMethod(name, hash, arguments);
	}
}
/// <summary>
/// Orders two entries by three properties read through ValueConverter2.cpzd: the first two
/// ascending, the third, truncated to int, descending.
/// </summary>
internal sealed class ValueComparer2 : ComparerBase
{
	public static ValueComparer2 Instance;

	public override double Compare(double firstKey, object b, double secondKey, object d)
	{
		// When an object argument is the ValueConverter2.cpzb marker, its paired double key is
		// boxed and compared in its place; d pairs with secondKey into oa, and b with firstKey
		// into ob.
		object oa = d == ValueConverter2.cpzb ? (object)secondKey : d;
		object ob = b == ValueConverter2.cpzb ? (object)firstKey : b;
		// Ties on the first property fall through to the second, and ties there to the third; -1
		// means the b side sorts first.
		if (ValueConverter2.cpzd(ob, StringTable5.Lookup(-844186389), 4202101, true) < ValueConverter2.cpzd(oa, StringTable5.Lookup(-844186389), 4202101, true))
		{
			return -1;
		}
		else if (ValueConverter2.cpzd(ob, StringTable5.Lookup(-844186389), 4202101, true) > ValueConverter2.cpzd(oa, StringTable5.Lookup(-844186389), 4202101, true))
		{
			return 1;
		}
		else if (ValueConverter2.cpzd(ob, StringTable5.Lookup(-844174610), 847852583, true) < ValueConverter2.cpzd(oa, StringTable5.Lookup(-844174610), 847852583, true))
		{
			return -1;
		}
		else if (ValueConverter2.cpzd(ob, StringTable5.Lookup(-844174610), 847852583, true) > ValueConverter2.cpzd(oa, StringTable5.Lookup(-844174610), 847852583, true))
		{
			return 1;
		}
		else if ((int)ValueConverter2.cpzd(ob, StringTable5.Lookup(-844751518), 1041537810, true) > (int)ValueConverter2.cpzd(oa, StringTable5.Lookup(-844751518), 1041537810, true))
		{
			return -1;
		}
		else if ((int)ValueConverter2.cpzd(ob, StringTable5.Lookup(-844751518), 1041537810, true) < (int)ValueConverter2.cpzd(oa, StringTable5.Lookup(-844751518), 1041537810, true))
		{
			return 1;
		}
		// Reached only when all three keys are equal.
		return 0;
	}
}
internal sealed class PathRecorder : MemberAccessor, IDrawingSurface2
{
	public double OriginX;
	public double OriginY;
	public object Tag;
	public RankedEntry Style;
	/// <summary>
	/// Running index stamped on each node AddItem stores and each segment AddSegment keeps; it only
	/// grows, except when a script sets it directly through the hash setters.
	/// </summary>
	public int NextIndex;
	/// <summary>
	/// Root of the recorded tree; null until GetOrCreateItems or the object setter assigns it, and
	/// AddItem, AddSegment, AddText, ClearItems and DescribeContents all dereference it.
	/// </summary>
	public TreeNode6 Items;
	/// <summary>
	/// Last node passed to AddItem; segments and text do not change it.
	/// </summary>
	public NodeState2 CurrentNode;
	public PathRecorder(Tolerance<double> left, Tolerance<double> top)
	{
		InitializeState(this, left, top);
	}
	/// <summary>
	/// Copies the ctdp value out of each Tolerance, so later changes to those objects do not reach
	/// OriginX and OriginY; numbering starts at 0.
	/// </summary>
	protected static void InitializeState(PathRecorder self, Tolerance<double> left, Tolerance<double> top)
	{
		self.CurrentNode=null;
		self.OriginX = left.ctdp;
		self.OriginY = top.ctdp;
		self.NextIndex = 0;
	}
	/// <summary>
	/// Adds whatever line.Self() returns as a node, so it is numbered and becomes CurrentNode.
	/// </summary>
	public void AddLine(IValueWriter line)
	{
		AddItem(line.Self());
	}
	public RankedEntry GetStyle()
	{
		return this.Style;
	}
	public TreeNode6 GetItems()
	{
		return this.Items;
	}
	/// <returns>self reference</returns>
	public PathRecorder GetState()
	{
		return this;
	}
	public NodeState2 GetDrawingContext()
	{
		return this.CurrentNode;
	}
	/// <summary>
	/// Passes the transform from rectLine to AddSegment, so it is subject to the same filter.
	/// </summary>
	public void DrawImage(IPaintState rectLine)
	{
		AddSegment(rectLine.GetTransform());
	}
	/// <summary>
	/// On the first call the box becomes the root of a new TreeNode6; afterwards the box is handed
	/// to the existing root's __nb81848575bbec1d07667cab4 and that result is returned, leaving
	/// Items unchanged.
	/// </summary>
	public TreeNode6 GetOrCreateItems(NodeState2 box)
	{
		if (Items == null)
		{
			Items = new TreeNode6(box, null);
			return Items;
		}
		else
		{
			return Items.__nb81848575bbec1d07667cab4(box);
		}
	}
	public void ClearItems()
	{
		Items.CloseChild();
	}
	/// <param name="box">a box to be added</param>
	public void AddItem(NodeState2 box)
	{
		// Stamp before storing, then advance: the first box gets 0, the next 1.
		box.ctew = NextIndex;
		CurrentNode = box;
		Items.AddItem(box);
		NextIndex++;
	}
	/// <param name="nonZeroLineWidthLine">a box to be added</param>
	public void AddSegment(Token3 nonZeroLineWidthLine)
	{
		// Segments failing this check are dropped without consuming an index. Example: with
		// NextIndex 4, a rejected segment followed by a box leaves the box at 4.
		if (nonZeroLineWidthLine.__n075407b7edde781406566adf() > 1)
		{
			nonZeroLineWidthLine.Id = NextIndex;
			Items.AddItem(nonZeroLineWidthLine);
			NextIndex++;
		}
	}
	/// <summary>
	/// Builds a ChangeEvent for the phrase and stores it through Items.__n8dcf2ebc63a9ac8cebe6e049
	/// rather than AddItem, so it takes no index and does not become CurrentNode.
	/// </summary>
	public void AddText(ByteBuffer5 text, double x, double y, string phrase, double textWidth,double textHeight)
	{
		ChangeEvent line = new ChangeEvent(text, phrase, false, null);

        // Normalizes a possibly negative height so Top is never below Bottom. Example: y 10 with
        // height -4 gives Bottom 6 and Top 10; height 4 gives Bottom 10 and Top 14.
        if (textHeight >= 0)
        {
            line.Top = y + textHeight;
            line.Bottom = y;
        }
        else
        {
            line.Bottom = y + textHeight;
            line.Top = y;
        }
		// Width follows the same pattern, putting the larger of x and x + textWidth in Left and
		// the smaller in Right.
		if(textWidth>=0)
		{
			line.Left = x + textWidth;
			line.Right = x;
		}
		else
		{
			line.Right = x + textWidth;
			line.Left = x;
		}
		// The signed width and height are kept as given, since the normalized edges above no
		// longer carry the sign.
		line.calx = textWidth;
		line.caly = textHeight;
		Items.__n8dcf2ebc63a9ac8cebe6e049(line);
	}
	public string DescribeContents()
	{
		string str = string.Empty;
		// Origin coordinates are formatted with TextScriptClassifier.FormatNumber between table
		// strings, then the tree's own description and a closing string are appended.
		str = str + (StringTable5.Lookup(-843740476) + TextScriptClassifier.FormatNumber(OriginX) + StringTable5.Lookup(-843740449) + TextScriptClassifier.FormatNumber(OriginY) + StringTable5.Lookup(-843740434));
		str = str + (Items.Describe());
		return str + (StringTable5.Lookup(-843740538));
	}
	/// <summary>
	/// Numeric writes cover only the four numeric fields; Tag receives the double boxed.
	/// </summary>
	public override double SetNumberField(string name, int hash, double v, bool flag)
	{
		switch(hash)
		{
			case 773907251:
				Tag = v;
				return v;
			case 920681479:
				OriginY = v;
				return v;
			case 1327123599:
				// The cast truncates toward zero, so 3.9 stores 3 while the returned value is
				// still 3.9.
				NextIndex = (int)v;
				return v;
			case 1569727974:
				OriginX = v;
				return v;
		}
		return base.SetNumberField(name, hash, v, flag);
	}
	/// <summary>
	/// Object-valued counterpart of SetNumberField using the same hashes, plus the three reference
	/// fields; the value passed in is returned unchanged after it is stored.
	/// </summary>
	public override object __nccbf0bf152ed9c36c4ffae95(string name, int hash, object value, bool flag)
	{
		switch (hash)
		{
			case 773907251:
				Tag = value;
				return value;
			case 920681479:
				OriginY = (double)ValueConverter2.cpzk(value);
				return value;
			case 943871192:
				Items = (TreeNode6)value;
				return value;
			case 1327123599:
				NextIndex = ValueConverter2.cpzl(value);
				return value;
			case 1569727974:
				OriginX = (double)ValueConverter2.cpzk(value);
				return value;
			case 1570438939:
				CurrentNode = (NodeState2)value;
				return value;
			case 1679795645:
				Style = (RankedEntry)value;
				return value;
		}
		return base.__nccbf0bf152ed9c36c4ffae95(name, hash, value, flag);
	}
	/// <summary>
	/// Method hashes return a PropertyAccessor bound to this object and carrying the hash that
	/// InvokeMethod dispatches; field hashes return the current value, with the doubles and the int
	/// boxed.
	/// </summary>
	public override object GetField(string name, int hash, bool firstFlag, bool secondFlag, bool thirdFlag)
	{
		switch(hash)
		{
			case 337445660:
				return new PropertyAccessor(this, StringTable5.Lookup(-843739575), 337445660);
			case 918963578:
				return new PropertyAccessor(this, StringTable5.Lookup(-843739483), 918963578);
			case 1756383582:
				return new PropertyAccessor(this, StringTable5.Lookup(-843740523), 1756383582);
			case 110045286:
				return new PropertyAccessor(this, StringTable5.Lookup(-844991359), 110045286);
			case 1904628376:
				return new PropertyAccessor(this, StringTable5.Lookup(-843740497), 1904628376);
			case 881044603:
				return new PropertyAccessor(this, StringTable5.Lookup(-843740344), 881044603);
			case 59687377:
				return new PropertyAccessor(this, StringTable5.Lookup(-843740311), 59687377);
			case 1103375619:
				return new PropertyAccessor(this, StringTable5.Lookup(-843740486), 1103375619);
			case 1566456001:
				return new PropertyAccessor(this, StringTable5.Lookup(-843740398), 1566456001);
            case 989229556:
                return new PropertyAccessor(this, StringTable5.Lookup(-843740383), 989229556);
			case 1968883651:
				return new PropertyAccessor(this, StringTable5.Lookup(-843740367), 1968883651);
            case 23944:
                return new PropertyAccessor(this, StringTable5.Lookup(-843740409), 23944);
            case 773907251:
				return Tag;
			case 920681479:
				return OriginY;
			case 943871192:
				return Items;
            case 1327123599:
				return NextIndex;
			case 1569727974:
				return OriginX;
			case 1570438939:
				return CurrentNode;
			case 1679795645:
				return Style;
			// These two hashes call the getters directly instead of returning an accessor.
			case 1826015480:
				return GetItems();
			case 2001540509:
				return GetStyle();
		}
		return base.GetField(name, hash, firstFlag, secondFlag, thirdFlag);
	}
	public override double GetNumberField(string name, int hash, bool firstFlag, bool secondFlag)
	{
		switch(hash)
		{
			case 773907251:
				// Tag is an object, so it is converted to a number on each read.
				return (double)ValueConverter2.cpzk(Tag);
			case 920681479:
				return OriginY;
			case 1327123599:
				return NextIndex;
			case 1569727974:
				return OriginX;
		}
		return base.GetNumberField(name, hash, firstFlag, secondFlag);
	}
	/// <summary>
	/// Arguments are cast by position with no count check, so a short array throws
	/// IndexOutOfRangeException; methods without a result return null.
	/// </summary>
	public override object InvokeMethod(string name, int hash, object[] arguments)
	{
		switch(hash)
		{
			case 337445660:
				return DescribeContents();
			case 918963578:
				// AddText takes six arguments: the buffer, x, y, the phrase and the signed width
				// and height, converted in that order.
				AddText((ByteBuffer5)arguments[0], (double)ValueConverter2.cpzk(arguments[1]), (double)ValueConverter2.cpzk(arguments[2]), ValueConverter2.cpzx(arguments[3]), (double)ValueConverter2.cpzk(arguments[4]), (double)ValueConverter2.cpzk(arguments[5]));
				return null;
			case 110045286:
				AddItem((NodeState2)arguments[0]);
				return null;
			case 1103375619:
				return GetOrCreateItems((NodeState2)arguments[0]);
			case 1904628376:
				ClearItems();
				return null;
			case 881044603:
				DrawImage((IPaintState)arguments[0]);
				return null;
			case 59687377:
				return GetDrawingContext();
			case 1566456001:
				return GetItems();
			case 989229556:
				return GetStyle();
			case 23944:
				return GetState();
			case 1756383582:
				AddSegment((Token3)arguments[0]);
				return null;
			case 1968883651:
				AddLine((IValueWriter)arguments[0]);
				return null;
		}
		return base.InvokeMethod(name, hash, arguments);
	}
	/// <summary>
	/// Adds nine table names before the base class adds its own, so this type's names come first.
	/// </summary>
	public override void ListProperties(ElementList3<string> outParameterTypes)
	{
		outParameterTypes.Add(StringTable5.Lookup(-843740210));
		outParameterTypes.Add(StringTable5.Lookup(-844992715));
		outParameterTypes.Add(StringTable5.Lookup(-843740193));
		outParameterTypes.Add(StringTable5.Lookup(-844908437));
		outParameterTypes.Add(StringTable5.Lookup(-843740171));
		outParameterTypes.Add(StringTable5.Lookup(-845079961));
		outParameterTypes.Add(StringTable5.Lookup(-845037361));
		outParameterTypes.Add(StringTable5.Lookup(-844739764));
		outParameterTypes.Add(StringTable5.Lookup(-844737428));
		base.ListProperties(outParameterTypes);
	}
}
/// <summary>
/// Builds the dictionary that describes document encryption, taking filter names, keys, version,
/// revision and key length from the handler supplied by the settings.
/// </summary>
internal sealed class EncryptDictionaryBuilder : IEncryptionProvider
{
	private readonly EncryptionSettings settings;
	private readonly DraneZo.Security.ICustomSecurityHandler securityHandler;
	private byte[] userKey;
	private byte[] ownerKey;
	internal EncryptDictionaryBuilder(EncryptionSettings pdfDocument)
	{
		settings = pdfDocument;
		// The handler is fetched once here and reused for every dictionary built.
		securityHandler = settings.aknm();
	}
	/// <summary>
	/// str1 feeds both key calculations while str2 feeds only the owner key; the computed keys are
	/// also kept in userKey and ownerKey.
	/// </summary>
	public INamedNodeCollection BuildEncryptDictionary(string str1, string str2, DraneZo.PdfPermission permissions, DraneZo.CryptoAlgorithm encryptionAlgorithm)
	{
		int intPermissions;
		INamedNodeCollection securityDict = PdfObjectFactory.fpxw(settings.akmo(), null);
        securityDict.Add(StringTable5.Lookup(-845037200), new PdfName(securityHandler.Filter));
		securityDict.Add(StringTable5.Lookup(-844356050), new PdfName(securityHandler.SubFilter));
		// The same adjusted flags go into the encrypted permissions entry and, as a plain number,
		// into the dictionary, so the two match.
		intPermissions = BuildPermissionFlags((int)permissions);
		ownerKey = securityHandler.GetOwnerKey(str1, str2);
		userKey = securityHandler.GetUserKey(str1);
		byte[] encPerms = securityHandler.EncryptPermissions(intPermissions);
		// Each byte array is converted by MathHelper.apbv and wrapped through
		// PdfObjectFactory.fpxv with the same settings value used to create the dictionary.
		securityDict.Add(StringTable5.Lookup(-844160903), PdfObjectFactory.fpxv(MathHelper.apbv(encPerms), settings.akmo()));
		securityDict.Add(StringTable5.Lookup(-844883891), PdfObjectFactory.fpxv(MathHelper.apbv(ownerKey), settings.akmo()));
		securityDict.Add(StringTable5.Lookup(-844883859), PdfObjectFactory.fpxv(MathHelper.apbv(userKey), settings.akmo()));
		securityDict.Add(StringTable5.Lookup(-844735391), new PdfNumber((double)intPermissions));
		securityDict.Add(StringTable5.Lookup(-844883851), new PdfNumber((double)securityHandler.Version));
		securityDict.Add(StringTable5.Lookup(-844714477), new PdfNumber((double)securityHandler.Revision));
		securityDict.Add(StringTable5.Lookup(-844915297), new PdfNumber((double)securityHandler.KeyLength));
		return securityDict;
	}
	private int BuildPermissionFlags(int aPerm)
	{
		// ORing with -8000 (0xFFFFE0C0) sets bits 6, 7 and 13 through 31, and ANDing with -4
		// clears bits 0 and 1. Example: 4 gives -7996, and 3 gives -8000.
		return (aPerm | -8000) & -4;
	}
}
internal static class TypedArrayExtensions
{
	/// <summary>
	/// Element size in bytes for each typed-array kind; any other value yields 0.
	/// </summary>
	internal static byte GetByteSize(this DataType3 type)
	{
		switch (type)
		{
			case DataType3.Int8:
			case DataType3.Uint8:
			case DataType3.Uint8C:
				return 1;

			case DataType3.Int16:
			case DataType3.Uint16:
				return 2;

			case DataType3.Int32:
			case DataType3.Uint32:
				return 4;

			case DataType3.BigInt64:
			case DataType3.BigUint64:
				return 8;

			case DataType3.Float32:
				return 4;

			case DataType3.Float64:
				return 8;

			default:
				break;
		}
		return 0;
	}

	/// <summary>
	/// Unlisted values give an empty string.
	/// </summary>
	internal static string GetTypeName(this DataType3 type)
	{
		switch (type)
		{
			case DataType3.Int8:
				return StringTable5.Lookup(-845005861);

			case DataType3.Uint8:
				return StringTable5.Lookup(-845003492);

			case DataType3.Uint8C:
				return StringTable5.Lookup(-845003477);

			case DataType3.Int16:
				return StringTable5.Lookup(-845006019);

			case DataType3.Uint16:
				return StringTable5.Lookup(-845003408);

			case DataType3.Int32:
				return StringTable5.Lookup(-845005876);

			case DataType3.Uint32:
				return StringTable5.Lookup(-845003506);

			case DataType3.BigInt64:
				return StringTable5.Lookup(-843814481);

			case DataType3.BigUint64:
				return StringTable5.Lookup(-843814469);

			case DataType3.Float32:
				return StringTable5.Lookup(-845006229);

			case DataType3.Float64:
				return StringTable5.Lookup(-845006216);

			default:
				break;
		}
		return string.Empty;
	}

	/// <summary>
	/// Each kind maps to one CallTarget factory method; unlisted values return null without
	/// touching buffer.
	/// </summary>
	internal static IMatcher2 CreateAccessor(this DataType3 type, CallTarget buffer)
	{
		switch (type)
		{
			case DataType3.Int8:
				return buffer.emix();

			case DataType3.Uint8:
				return buffer.emiy();

			case DataType3.Uint8C:
				return buffer.emiz();

			case DataType3.Int16:
				return buffer.emja();

			case DataType3.Uint16:
				return buffer.emjb();

			case DataType3.Int32:
				return buffer.emjc();

			case DataType3.Uint32:
				return buffer.emjd();

			case DataType3.BigInt64:
				return buffer.emje();

			case DataType3.BigUint64:
				return buffer.emjf();

			case DataType3.Float32:
				return buffer.emjg();

			case DataType3.Float64:
				return buffer.emjh();

			default:
				break;
		}
		return null;
	}

	/// <summary>
	/// Compares underlying enum values, so the answer depends on how DataType3 numbers its members:
	/// true for every member numbered above Int32.
	/// </summary>
	internal static bool IsWide(this DataType3 type)
	{
		return type > DataType3.Int32;
	}

	/// <summary>
	/// True for Uint8C and every member numbered at or below it.
	/// </summary>
	internal static bool IsNarrow(this DataType3 type)
	{
		return type <= DataType3.Uint8C;
	}

	internal static bool IsBigInt(this DataType3 type)
	{
		return type == DataType3.BigUint64 || type == DataType3.BigInt64;
	}
}
internal static class ProtectionModeConverter
{
	/// <summary>
	/// none maps to null, and any unlisted value throws ArgumentException.
	/// </summary>
	public static string ToName(ome.ProtectionMode compression)
	{
		switch (compression)
		{
			case ome.ProtectionMode.zlib:
				return StringTable5.Lookup(-844725646);

			case ome.ProtectionMode.gzip:
				return StringTable5.Lookup(-844727106);

			case ome.ProtectionMode.deflate:
				return StringTable5.Lookup(-845099413);

			case ome.ProtectionMode.none:
				return null;

			default:
				break;
		}
		throw new System.ArgumentException(StringTable5.Lookup(-845015779));
	}

    /// <summary>
    /// Exact, case-sensitive comparisons; a failed match returns false and sets zlib. none is
    /// recognized through its own table string, not through the null that ToName returns.
    /// </summary>
    public static bool TryParse(string compression, out ome.ProtectionMode compressionMethod)
	{
		if (compression == StringTable5.Lookup(-844725646))
		{
			compressionMethod = ome.ProtectionMode.zlib;
			return true;
		}
		else if (compression == StringTable5.Lookup(-844727106))
		{
			compressionMethod = ome.ProtectionMode.gzip;
			return true;
		}
		else if (compression == StringTable5.Lookup(-845099413))
		{
			compressionMethod = ome.ProtectionMode.deflate;
			return true;
		}
		else if (compression == StringTable5.Lookup(-844714411))
		{
			compressionMethod = ome.ProtectionMode.none;
			return true;
		}
		else
		{
			compressionMethod = ome.ProtectionMode.zlib;
			return false;
		}
	}

	/// <summary>
	/// Only the input is lower-cased, with current-culture rules, so a match succeeds only where
	/// the table string is itself lower-case; a null input throws NullReferenceException before any
	/// comparison.
	/// </summary>
	public static bool TryParseIgnoreCase(string compression, out ome.ProtectionMode compressionMethod)
    {
        string lowered = compression.ToLower();
        if (lowered == StringTable5.Lookup(-844725646))
        {
            compressionMethod = ome.ProtectionMode.zlib;
            return true;
        }
        if (lowered == StringTable5.Lookup(-844727106))
        {
            compressionMethod = ome.ProtectionMode.gzip;
            return true;
        }
        if (lowered == StringTable5.Lookup(-845099413))
        {
            compressionMethod = ome.ProtectionMode.deflate;
            return true;
        }
        if (lowered == StringTable5.Lookup(-844714411))
        {
            compressionMethod = ome.ProtectionMode.none;
            return true;
        }
        compressionMethod = ome.ProtectionMode.zlib;
        return false;
	}
}
internal static class KeaKindConverter
{
	/// <summary>
	/// auto has no case here, so it throws like any other unlisted value.
	/// </summary>
	public static string ToName(NamedValueSource3.KeaKind filter)
	{
		switch (filter)
		{
			case NamedValueSource3.KeaKind.sub:
				return StringTable5.Lookup(-844998259);

			case NamedValueSource3.KeaKind.up:
				return StringTable5.Lookup(-844998242);

			case NamedValueSource3.KeaKind.none:
				return null;

			default:
				break;
		}
		throw new System.ArgumentException(StringTable5.Lookup(-845015779));
	}

	/// <summary>
	/// Unlike the ProtectionMode parser, a failed match sets auto rather than a concrete mode.
	/// </summary>
	public static bool TryParse(string filter, out NamedValueSource3.KeaKind predictorEnum)
	{
		if (filter == StringTable5.Lookup(-844998259))
		{
			predictorEnum = NamedValueSource3.KeaKind.sub;
			return true;
		}
		else if (filter == StringTable5.Lookup(-844998242))
		{
			predictorEnum = NamedValueSource3.KeaKind.up;
			return true;
		}
		else if (filter == StringTable5.Lookup(-844714411))
		{
			predictorEnum = NamedValueSource3.KeaKind.none;
			return true;
		}

		predictorEnum = NamedValueSource3.KeaKind.auto;
		return false;
	}

	public static bool TryParseIgnoreCase(string filter, out NamedValueSource3.KeaKind predictorEnum)
	{
		// Lower-cases the input as the ProtectionMode variant does, so a null input throws.
		string lowered = filter.ToLower();
		if (lowered == StringTable5.Lookup(-844998259))
		{
			predictorEnum = NamedValueSource3.KeaKind.sub;
			return true;
		}
		if (lowered == StringTable5.Lookup(-844998242))
		{
			predictorEnum = NamedValueSource3.KeaKind.up;
			return true;
		}
		if (lowered == StringTable5.Lookup(-844714411))
		{
			predictorEnum = NamedValueSource3.KeaKind.none;
			return true;
		}

		predictorEnum = NamedValueSource3.KeaKind.auto;
		return false;
	}
}
/// <summary>
/// Recognizes font entries that count as empty and consumes them through quf.eiij.
/// </summary>
internal sealed class FontFilter : IPredicate
{
	bool IPredicate.Test(DeserializeContext context, System.Type type, System.Func<DeserializeContext, System.Type, object> converter, out object result)
	{
		// result stays null on both paths; only the boolean reports whether the entry was taken.
		result = null;
		FontEntry2 entry;
		// quf.eiij runs only after both checks pass, so nothing is consumed for a non-empty entry.
		if (quf.eiii<FontEntry2>(context, out entry) && IsEmptyValue(entry))
		{
			quf.eiij(context);
			return true;
		}
		return false;
	}
	private bool IsEmptyValue(FontEntry2 obj)
	{
		// A match on cize() wins before any type test.
		if(obj.cize() == StringTable5.Lookup(-843757327))
		{
			return true;
		}
		TextItem2 cosString = (object)obj as TextItem2;
		// Only plain-style TextItem2 values for which cdpw() is false are examined; other styles
		// and other entry types count as non-empty.
		if(cosString != null && (cosString.cdpq() == ScalarStyle.Plain && !cosString.cdpw()))
		{
			string content = cosString.cdpo();
			// Empty content, or content equal to one of four table strings, counts as empty.
			if(content == string.Empty || (content == StringTable5.Lookup(-845065423) || content == StringTable5.Lookup(-844753787) || content == StringTable5.Lookup(-844773461)) || content == StringTable5.Lookup(-844790820))
			{
				return true;
			}
			return false;
		}
		return false;
	}
}
internal sealed class CMapFontHandler : CMapHandlerBase
{
	/// <summary>
	/// Acts only when fontType is a boz. It then resets the table and prefers a MacRoman cmap from
	/// the parser, applied through CheckBase.eiry; without one it falls back to eirt with the
	/// supplied ranges.
	/// </summary>
	protected override void __n54fa9009a9ffee4d41aa6193(FontFile2 parser, CmapSubtable.UnicodeRange[] entries, CmapTable3 fontType)
	{
		if (!(fontType is boz))
		{
			return;
		}
		fontType.Reset();
		CmapTable3 cmap = eirs(parser, DraneZo.PdfASymbolicFontEncodingStrategy.QueueItem.CMapEncodingTableType.MacRoman);
		if (cmap != null)
		{
			CheckBase.eiry(fontType, cmap);
			return;
		}
		eirt(parser, fontType, entries);
	}
}
/// <summary>
/// The strings start empty and Entries starts as an empty list, so readers need no null checks
/// unless a caller assigns null.
/// </summary>
internal class ImportOptions2
{
	internal bool IsLoaded;
	internal bool IsDirty;
	internal bool IsReadOnly;
	internal string Title = string.Empty;
	internal string Author = string.Empty;
	internal string Subject = string.Empty;
	internal System.Collections.Generic.List<string> Entries = new System.Collections.Generic.List<string>();
}
/// <summary>
/// Raw byte record whose read length is fixed at construction.
/// </summary>
internal sealed class FixedBytesBlock : RecordBase
{
	private byte[] payload = null;
	private readonly int length;
	internal FixedBytesBlock(int length)
	{
		this.length = length;
	}
	public byte[] GetPayload()
	{
		return payload;
	}
	public void SetPayload(byte[] data)
	{
		payload = data;
	}
	protected override void ReadFields(System.IO.BinaryReader r)
	{
		// BinaryReader.ReadBytes returns fewer bytes than length when the stream ends first, so
		// the payload can be shorter than requested.
		SetPayload(r.ReadBytes(length));
	}
	protected override void WriteFields(System.IO.BinaryWriter w)
	{
		// Writes the payload as it stands, without padding or trimming to length; a null payload
		// writes nothing.
		if(GetPayload() != null)
		{
			w.Write(GetPayload());
		}
	}
}
/// <summary>
/// Header record holding one free value, version, among four fixed integers.
/// </summary>
internal sealed class HeaderRecord2 : RecordBase
{
	private int version;
	internal int GetVersion()
	{
		return version;
	}
	internal void SetVersion(int value)
	{
		version = value;
	}
	protected override void ReadFields(System.IO.BinaryReader r)
	{
		// The five ints are read in order, and every one except version must match a fixed value
		// (0, 64, 0, 10); a mismatch throws the same exception, and a mismatch after the second
		// read leaves version already updated.
		int reserved = BinaryHelper.dyuf(r);
		if(reserved != 0)
		{
			throw new System.Exception(StringTable5.Lookup(-843755914));
		}
		version = BinaryHelper.dyuf(r);
		int itemSize = BinaryHelper.dyuf(r);
		if(itemSize != 64)
		{
			throw new System.Exception(StringTable5.Lookup(-843755914));
		}
		int rows = BinaryHelper.dyuf(r);
		if(rows != 0)
		{
			throw new System.Exception(StringTable5.Lookup(-843755914));
		}
		int columns = BinaryHelper.dyuf(r);
		if(columns != 10)
		{
			throw new System.Exception(StringTable5.Lookup(-843755914));
		}
	}
	protected override void WriteFields(System.IO.BinaryWriter w)
	{
		// Writes the same five values in the order ReadFields expects, so a written header reads
		// back with its version.
		BinaryHelper.dyui(w, 0);
		BinaryHelper.dyui(w, version);
		BinaryHelper.dyui(w, 64);
		BinaryHelper.dyui(w, 0);
		BinaryHelper.dyui(w, 10);
	}
}
