/*
 * Exposes editing commands and typed properties to a script layer, and converts decoded pixel rows
 * into one-byte luma values or bit-packed palette indices. Each registration class names its
 * commands with eyvt or eyvu against a value type, and ExecuteCommand dispatches a call by
 * comparing its name with table strings before deferring to the base. Each binding class passes
 * getter, setter or method delegates to a PropertyBuilder and wraps any returned DomNode2 through
 * ValueConverter.cill(...).cilj(). The pixel classes walk height rows by width columns and pack
 * palette indices into a byte held in a field until it is flushed.
 */
using System;

internal sealed partial class EditCommandSet : TypeRegistrationBase
{
	static EditCommandSet()
	{
		// Runs once, before the first use of the type, so ValueType returns the same Type object
		// for every instance.
		StaticValueType = typeof(ScriptValueType);
	}

	public override void RegisterCommands()
	{
		// The first seven names are registered through eyvt and the rest through eyvu with an
		// access kind; the names at the first and third calls are also handled directly in
		// ExecuteCommand.
		eyvt(StringTable.xmn(-74974772));
		eyvt(StringTable.xmn(-74974722));
		eyvt(StringTable.xmn(-74974738));
		eyvt(StringTable.xmn(-74974945));
		eyvt(StringTable.xmn(-74974973));
		eyvt(StringTable.xmn(-74974925));
		eyvt(StringTable.xmn(-74974940));
		eyvu(StringTable.xmn(-74987783), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75335600), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74625630), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75354229), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74800734), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74801058), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74613909), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74531327), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74974901), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74974853), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74974865), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74897141), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75310135), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75354431), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75356204), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74974787), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75354382), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75354391), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75354396), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75354605), RegistrationKind.ReadWrite);
		// This name and the last one are registered ReadOnly; every other eyvu name here is
		// ReadWrite.
		eyvu(StringTable.xmn(-74975088), RegistrationKind.ReadOnly);
		eyvu(StringTable.xmn(-75343870), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74987928), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75355198), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74953045), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74974812), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74897748), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74893331), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74897088), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74897035), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74987928), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74975100), RegistrationKind.ReadOnly);
	}

	public override System.Type ValueType
	{
		get
		{
			return StaticValueType;
		}
	}

	protected override System.Type OwnerType
	{
		get
		{
			return FunctionRegistry.ebgj;
		}
	}

	protected override ScriptValue ExecuteCommand(string name, ScriptValue target, ScriptValue[] args)
	{
		// The wrapped object from abcg is cast directly, so a target holding any other type throws
		// InvalidCastException before any name is checked.
		ScriptValueType element = (ScriptValueType)target.abcg();
		// Two command names share this read branch: a non-null abph result is wrapped with bmmu,
		// and a null one falls back to bmmq.
		if (name == StringTable.xmn(-74987799) || name == StringTable.xmn(-74974821))
		{
			if (element.abph() != null)
			{
				return bmmu(element.abph());
			}
			return bmmq();
		}
		// Two names share this write branch, which reads args[0] without a length check, so a call
		// with no arguments throws IndexOutOfRangeException.
		if (name == StringTable.xmn(-74988003) || name == StringTable.xmn(-74974834))
		{
			// A null argument only clears: the entry located through ekjf is removed when abph is
			// non-null, and nothing new is set.
			if (args[0].abcg() == null)
			{
				if (element.abph() != null)
				{
					element.bjpq().ekjg(element.bjpq().ekjf(ElementBase.bfvy()));
				}
			}
			else
			{
				// Any existing entry is removed before the new text is set; an argument whose text
				// equals the compared table string therefore clears the value without setting a
				// new one.
				if (element.dcax(ElementBase.bfvy()) != null)
				{
					element.bjpq().ekjg(element.bjpq().ekjf(ElementBase.bfvy()));
				}
				if (args[0].ToString() != StringTable.xmn(-74525005))
				{
					element.abpi(args[0].ToString());
				}
			}
			return bmmp();
		}
		if (name == StringTable.xmn(-74975055))
		{
			// The text is built only when abpo yields a context; otherwise the command returns
			// bmmp without output.
			ScriptContext context = element.abpo();
			if (context != null)
			{
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				eoe.bjpj(context, stringBuilder);
				return bmmu(stringBuilder.ToString());
			}
			return bmmp();
		}
		if (name == StringTable.xmn(-74974738))
		{
			element.abpj();
			return bmmp();
		}
		if (name == StringTable.xmn(-74974772))
		{
			// With exactly one argument the second string comes from the table; with two or more,
			// args[1] is used and any later ones are ignored; zero arguments throw
			// IndexOutOfRangeException.
			element.abpk(args[0].ToString(), (args.Length != 1) ? args[1].ToString() : StringTable.xmn(-74883457));
			return bmmp();
		}
		if (name == StringTable.xmn(-74975015))
		{
			return bmmx(element.abpg());
		}
		// Any name not matched above is passed to the base implementation unchanged.
		return base.ExecuteCommand(name, target, args);
	}
}
internal sealed partial class AttributeSetter : fko
{
	/// <summary>
	/// The other constructors chain back to this one, so attributeName is set for every overload;
	/// for example (name, value, script) runs this, then sets initialValue, then handlerScript.
	/// </summary>
	public AttributeSetter(string name)
	{
		attributeName = name;
	}

	public AttributeSetter(string name, string script)
		: this(name)
	{
		handlerScript = script;
	}

	public AttributeSetter(string name, object value)
		: this(name)
	{
		initialValue = value;
	}

	public AttributeSetter(string name, object value, string script)
		: this(name, value)
	{
		handlerScript = script;
	}

	/// <summary>
	/// Writes into the esu store from bokf under Name, the key Apply relies on.
	/// </summary>
	protected void StoreValue(BindingValue value)
	{
		esu store = bokf();
		store[Name] = value;
	}

	/// <summary>
	/// Stores the initial value first and only then runs the handler script, so the value is in the
	/// store even when the handler fails.
	/// </summary>
	public override void Apply()
	{
		BindingValue value;
		if (initialValue != null)
		{
			// The converter is chosen by the runtime type's short name; for example an int
			// initialValue looks up "Int32" through bkth before dynb converts it.
			value = bokf().bkth(initialValue.GetType().Name).dynb(initialValue);
		}
		else
		{
			value = bokf().bkrz().befp();
		}
		StoreValue(value);
		if (!string.IsNullOrEmpty(handlerScript))
		{
			// Any exception from compiling or running the handler is caught and discarded, and a
			// null handler from biak is skipped by the null-conditional call.
			try
			{
				wpq handler = ehe.biak(handlerScript);
				handler?.zrp(new ddx((ikh)(object)value, bokf()));
			}
			catch (System.Exception)
			{
			}
		}
	}

	public override string Name
	{
		get
		{
			return attributeName;
		}
	}
}
internal sealed partial class ScriptPropertySetter : AttributeBase
{
	public ScriptPropertySetter(string name)
	{
		scriptName = name;
	}

	/// <summary>
	/// Registers under Name an fvy built from the bmmo store, with Invoke as its callback.
	/// </summary>
	public override void Apply()
	{
		ObjectStore store = bmmo();
		store[Name] = (ScriptValue)new fvy((urw)bmmo(), Name, bmmo().bksb().bmkt(), new tzp(Invoke));
	}

	/// <summary>
	/// Ignores its name, target and arguments and returns bmmp for every call.
	/// </summary>
	protected ScriptValue Invoke(string name, ScriptValue target, ScriptValue[] args)
	{
		return bmmp();
	}

	public override string Name
	{
		get
		{
			return scriptName;
		}
	}
}
internal sealed class AnimatedLengthBinding : BindingBase<rfz>
{
	public override string Name
	{
		get
		{
			return StringTable.xmn(-74615480);
		}
	}

	/// <summary>
	/// Registers one read-write property through the base-value accessors and one read-only
	/// property whose lambda mirrors GetAnimValue; passing null as the setter leaves the second
	/// with no write path.
	/// </summary>
	protected override void BindAttributes(BindingContext<rfz>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74616306), ValueKind.ReadWrite, GetBaseValue, SetBaseValue);
		builder.fazh(StringTable.xmn(-74616264), ValueKind.ReadOnly, (rfz item) =>
		{
			DomNode2 animated = item.AnimVal;
			if (animated == null)
			{
				return null;
			}
			// A null animated value produces null rather than a wrapped node.
			return ValueConverter.cill(animated, bybm()).cilj();
		}, null);
	}

	private BindingValue GetBaseValue(rfz item)
	{
		DomNode2 baseValue = item.BaseVal;
		if (baseValue == null)
		{
			return null;
		}
		return ValueConverter.cill(baseValue, bybm()).cilj();
	}

	private void SetBaseValue(rfz item, BindingValue value)
	{
		// The unwrapped value is cast to ind, so assigning any other type throws
		// InvalidCastException.
		item.BaseVal = (ind)value.abcg();
	}

	private BindingValue GetAnimValue(rfz item)
	{
		DomNode2 animated = item.AnimVal;
		if (animated == null)
		{
			return null;
		}
		return ValueConverter.cill(animated, bybm()).cilj();
	}
}
internal sealed class DocumentBinding : BindingBase<pfz>
{
	public override string Name
	{
		get
		{
			return StringTable.xmn(-74622719);
		}
	}

	public override string Description
	{
		get
		{
			return StringTable.xmn(-74799231);
		}
	}

	/// <summary>
	/// Registers no members, so the binding carries only its name and description.
	/// </summary>
	protected override void BindCore(BindingContext<pfz>.PropertyBuilder builder)
	{
	}
}
internal sealed class CssTextBinding : BindingBase<ozn>
{
	public override string Name
	{
		get
		{
			return StringTable.xmn(-74799295);
		}
	}

	protected override void BindCore(BindingContext<ozn>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74799560), ValueKind.ReadWrite, GetCssText, SetCssText);
		// CSSValueType is boxed to object before being handed to fazb, and the null setter makes
		// the property read-only.
		builder.fazh(StringTable.xmn(-74622631), ValueKind.ReadOnly, (ozn item) => fazb((object)item.CSSValueType), null);
	}

	private BindingValue GetCssText(ozn item)
	{
		return fazb(item.CSSText);
	}

	private void SetCssText(ozn item, BindingValue value)
	{
		// Convert.ChangeType turns a non-string value into its string form; for example a numeric
		// 5 becomes "5" before it is assigned.
		item.CSSText = (string)Convert.ChangeType(value.abdk(), typeof(string));
	}

	private BindingValue GetCssValueType(ozn item)
	{
		return fazb((object)item.CSSValueType);
	}
}
internal sealed class NodeBinding : BindingBase<nw>
{
	public override string Name
	{
		get
		{
			return StringTable.xmn(-74626843);
		}
	}

	public override string Description
	{
		get
		{
			return StringTable.xmn(-74797221);
		}
	}

	/// <summary>
	/// Both members are read-only, because null is passed as the setter for each.
	/// </summary>
	protected override void BindCore(BindingContext<nw>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74797419), ValueKind.ReadOnly, GetNodeName, null);
		builder.fazh(StringTable.xmn(-74797372), ValueKind.ReadOnly, GetNodeType, null);
	}

	private BindingValue GetNodeName(nw node)
	{
		return fazb(node.NodeName);
	}

	private BindingValue GetNodeType(nw node)
	{
		return fazb((object)node.NodeType);
	}
}
internal sealed partial class IndexedItemAccessor<TList, TItem> : fko, hoz where TList : qmf<TItem>
{
	public IndexedItemAccessor(uim owner)
	{
		source = owner;
	}

	/// <summary>
	/// Reads an item by integer position; if the index cannot be converted by asii, the lookup is
	/// handed to target.asim with the original index instead.
	/// </summary>
	public BindingValue ReadIndexed(BindingValue target, BindingValue index)
	{
		int position;
		try
		{
			position = index.asii();
		}
		catch
		{
			return target.asim(index);
		}
		TItem item = ((TList)target.abcg())[position];
		// A null item and an item that is not a DomNode2 both return the bokg value rather than
		// null.
		if ((object)item == null)
		{
			return bokg();
		}
		DomNode2 node = (object)item as DomNode2;
		if (node == null)
		{
			return bokg();
		}
		// The node is wrapped using the owner passed to the constructor rather than bybm().
		return ValueConverter.cill(node, source).cilj();
	}

	/// <summary>
	/// Writes through this accessor are discarded.
	/// </summary>
	public void WriteIndexed(BindingValue target, BindingValue index, BindingValue value)
	{
	}

	public override void Apply()
	{
	}
}
internal sealed class LumaPixelConverter : PixelConverter
{
	/// <summary>
	/// Reads three source bytes per pixel in blue, green, red order and writes one byte per pixel;
	/// cqqa is the source row stride in bytes.
	/// </summary>
	protected override void ConvertRow(byte[] source, int sourceOffset, int position, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		for (int row = 0; row < height; row++)
		{
			int sourceIndex = sourceOffset + cqqa * row;
			int destinationIndex = row * destinationStride + destinationOffset;
			for (int column = 0; column < width; column++)
			{
				byte blue = source[sourceIndex++];
				byte green = source[sourceIndex++];
				byte red = source[sourceIndex++];
				// Uses the ITU-R BT.709 luma weights, and the cast truncates: red 100, green 0,
				// blue 0 gives 21.26, which is stored as 21.
				destination[destinationIndex++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
			}
		}
	}
}
internal sealed class ProfileBinding : BindingBase<kqx>
{
	public override string Name
	{
		get
		{
			return StringTable.xmn(-74627092);
		}
	}

	public override string Description
	{
		get
		{
			return StringTable.xmn(-74625644);
		}
	}

	protected override void BindCore(BindingContext<kqx>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74627306), ValueKind.ReadWrite, GetProfile, SetProfile);
	}

	private BindingValue GetProfile(kqx item)
	{
		return fazb(item.Profile);
	}

	private void SetProfile(kqx item, BindingValue value)
	{
		// Converts any value to its string form before assigning it to Profile.
		item.Profile = (string)Convert.ChangeType(value.abdk(), typeof(string));
	}
}
internal sealed partial class MediaAttributeCommands : TypeRegistrationBase
{
	static MediaAttributeCommands()
	{
		// Sets the Type returned by ValueType once per type, before the first use.
		ValueType2 = typeof(tse);
	}

	public override void Apply()
	{
		// The second and third names are the same table strings that EditCommandSet also registers
		// as ReadWrite.
		eyvu(StringTable.xmn(-75355244), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
	}

	public override System.Type ValueType
	{
		get
		{
			return ValueType2;
		}
	}

	protected override System.Type OwnerType
	{
		get
		{
			return FunctionRegistry.ebgj;
		}
	}
}
internal sealed class SizeAndTypeBinding : BindingBase<ems>
{
	public override string Name
	{
		get
		{
			return StringTable.xmn(-74797321);
		}
	}

	protected override void BindCore(BindingContext<ems>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74891450), ValueKind.ReadOnly, GetSize, null);
		builder.fazh(StringTable.xmn(-74876735), ValueKind.ReadOnly, GetTypeName, null);
		// Registers a method alongside the two read-only properties, dispatched to CallMethod.
		builder.fazg(StringTable.xmn(-74797342), CallMethod);
	}

	private BindingValue GetSize(ems item)
	{
		return fazb((object)item.Size);
	}

	private BindingValue GetTypeName(ems item)
	{
		return fazb(item.Type);
	}

	/// <summary>
	/// Builds a new ems with no arguments and wraps it, so any construction arguments are ignored.
	/// </summary>
	protected override BindingValue Construct(BindingValue[] args)
	{
		ems created = new ems();
		return ValueConverter.cill(created, bybm()).cilj();
	}

	private BindingValue CallMethod(ems item, BindingValue[] args)
	{
		// Needs at least three arguments: the first two are converted to ulong, where a negative
		// number throws OverflowException, and the third is cast directly to string, where any
		// other type throws InvalidCastException.
		ulong firstValue = (ulong)Convert.ChangeType(args[0].abcg(), typeof(ulong));
		ulong secondValue = (ulong)Convert.ChangeType(args[1].abcg(), typeof(ulong));
		string text = (string)args[2].abcg();
		// A result from aaje that is null or not a DomNode2 returns null.
		DomNode2 result = (object)item.aaje(firstValue, secondValue, text) as DomNode2;
		if (result == null)
		{
			return null;
		}
		return ValueConverter.cill(result, bybm()).cilj();
	}
}
internal sealed class LengthBinding : BindingBase<wdz>
{
	public override string Name
	{
		get
		{
			return StringTable.xmn(-74642533);
		}
	}

	public override string Description
	{
		get
		{
			return StringTable.xmn(-74616130);
		}
	}

	protected override void BindCore(BindingContext<wdz>.PropertyBuilder builder)
	{
	}
}
internal sealed class ListLengthBinding : BindingBase<gqq>
{
	public override string Name
	{
		get
		{
			return StringTable.xmn(-74612899);
		}
	}

	protected override void BindCore(BindingContext<gqq>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74904665), ValueKind.ReadOnly, GetLength, null);
		// The registered method converts args[0] to int and returns null for a missing item,
		// matching GetItem line for line.
		builder.fazg(StringTable.xmn(-74943739), (gqq list, BindingValue[] args) =>
		{
			int index = (int)Convert.ChangeType(args[0].abcg(), typeof(int));
			DomNode2 item = list[index];
			if (item == null)
			{
				return null;
			}
			return ValueConverter.cill(item, bybm()).cilj();
		});
	}

	private BindingValue GetLength(gqq list)
	{
		return fazb((object)list.Length);
	}

	private BindingValue GetItem(gqq list, BindingValue[] args)
	{
		int index = (int)Convert.ChangeType(args[0].abcg(), typeof(int));
		DomNode2 item = list[index];
		if (item == null)
		{
			return null;
		}
		return ValueConverter.cill(item, bybm()).cilj();
	}

	/// <summary>
	/// base.Attach runs first, then the value receives through ddww what the BindingService from
	/// ajkd produces for the gqq and ElementIndex pair.
	/// </summary>
	protected override void Attach(BindingValue value)
	{
		base.Attach(value);
		value.ddww(bybm().ajkd<BindingService>().beoe<gqq, ElementIndex>());
	}
}
internal sealed partial class BitPackedDecoder : ColorConverterBase
{
	protected override void ProcessBlock(byte[] source, int sourceOffset, int position, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		// Works out the bit shift for the first sample from the position; for example cqqf 4, cqqd
		// 1, cqpw 2 and position 5 give 5 % 4 = 1, then (4 - 1 - 1) * 2 = 4.
		int startShift = (cqqf - position / cqqd % cqqf - 1) * cqpw;
		DecodeRow(source, sourceOffset, position, width, height, destination, destinationOffset, destinationStride, startShift);
	}

	/// <summary>
	/// Throws when cqpw is 8 or less and cqqh is null, then derives the index limit and reset
	/// shift; for example cqpw 4 gives aglc = 15 and agld = 4.
	/// </summary>
	protected override void Initialize()
	{
		base.Initialize();
		if (cqpw <= 8 && cqqh == null)
		{
			throw new System.ArgumentNullException(StringTable.xmn(-75467306));
		}
		aglb = new LookupTable(cqqh);
		int levels = (int)System.Math.Pow(2.0, cqpw);
		aglc = levels - 1;
		agld = 8 - cqpw;
	}

	/// <summary>
	/// Reads luma, blue-difference and red-difference bytes per pixel and converts them to RGB
	/// through the shared byte table at the offset from cqte.
	/// </summary>
	protected void DecodeRow(byte[] source, int sourceOffset, int position, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int startShift)
	{
		for (int row = 0; row < height; row++)
		{
			int sourceIndex = sourceOffset + cqqa * row;
			int destinationIndex = row * destinationStride + destinationOffset;
			int shift = startShift;
			int tableOffset = cqte.egyh();
			byte[] table = cqte.egyj();
			for (int column = 0; column < width; column++)
			{
				byte luma = source[sourceIndex++];
				byte blueDiff = source[sourceIndex++];
				byte redDiff = source[sourceIndex++];
				int red = table[tableOffset + luma + ColorConverterBase.cqti[redDiff]];
				int green = table[tableOffset + luma + MathHelper.axbh(ColorConverterBase.cqtg[blueDiff] + ColorConverterBase.cqth[redDiff], 16)];
				int blue = table[tableOffset + luma + ColorConverterBase.cqtf[blueDiff]];
				// The constant sets the top byte to 0xFF, so the palette lookup sees an opaque
				// ARGB value.
				int rgb = -16777216 | (red << 16) | (green << 8) | blue;
				int index = aglb.bxqw(rgb);
				// Indices above the highest value that fits in cqpw bits are replaced with cqqk,
				// so the shifted bits cannot overflow into a neighbouring sample.
				if (index > aglc)
				{
					index = cqqk;
				}
				byte bits = (byte)(index << shift);
				agla |= bits;
				shift -= cqpw;
				// A byte is written when the shift goes negative or at the last column; with cqpw
				// 2 and shift 6, samples land at 6, 4, 2 and 0, and the fifth starts a new byte,
				// so a partial byte is flushed at each row end.
				if (shift < 0 || column + 1 == width)
				{
					shift = agld;
					destination[destinationIndex++] = agla;
					agla = 0;
				}
			}
		}
	}

	/// <summary>
	/// Same conversion as DecodeRow, but reads luma and the two difference values from three
	/// separate planes over the tile's column range, skipping rowSkip bytes between rows.
	/// </summary>
	protected override void aciu(CmykTile tile, byte[][] planes, int sourceOffset, int position, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int sourceStride)
	{
		int startShift = (cqqf - position / cqqd % cqqf - 1) * cqpw;
		int rowSkip = sourceStride - tile.aqjv();
		int sourceIndex = sourceOffset + tile.aqjz();
		int tableOffset = cqte.egyh();
		byte[] table = cqte.egyj();
		byte[] lumaPlane = planes[0];
		byte[] blueDiffPlane = planes[1];
		byte[] redDiffPlane = planes[2];
		int destinationIndex = 0;
		// Fields are copied into locals before the loops, so the packed byte is accumulated in a
		// local rather than in agla.
		int maxIndex = aglc;
		int fallbackIndex = cqqk;
		int bitsPerSample = cqpw;
		byte packed = agla;
		int resetShift = agld;
		for (int row = 0; row < tile.aqjx(); row++)
		{
			int shift = startShift;
			for (int column = tile.aqjz(); column < tile.aqkd(); column++)
			{
				byte luma = lumaPlane[sourceIndex];
				byte blueDiff = blueDiffPlane[sourceIndex];
				byte redDiff = redDiffPlane[sourceIndex];
				int baseIndex = tableOffset + luma;
				byte red = table[baseIndex + ColorConverterBase.cqti[redDiff]];
				byte green = table[baseIndex + ((ColorConverterBase.cqtg[blueDiff] + ColorConverterBase.cqth[redDiff]) >> 16)];
				byte blue = table[baseIndex + ColorConverterBase.cqtf[blueDiff]];
				int rgb = -16777216 | (red << 16) | (green << 8) | blue;
				int index = aglb.bxqw(rgb);
				if (index > maxIndex)
				{
					index = fallbackIndex;
				}
				byte bits = (byte)(index << shift);
				packed |= bits;
				shift -= bitsPerSample;
				if (shift < 0 || column + 1 == width)
				{
					shift = resetShift;
					destination[destinationIndex++] = packed;
					packed = 0;
				}
				sourceIndex++;
			}
			sourceIndex += rowSkip;
		}
	}
}
internal sealed partial class PackedPixelReader : BitPackFilterBase
{
	/// <summary>
	/// Reads four bytes per pixel at column * cqrl from the row start and composes them into an int
	/// with the first byte lowest.
	/// </summary>
	protected override void UnpackRow(byte[] source, int sourceOffset, int position, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int startShift)
	{
		for (int row = 0; row < height; row++)
		{
			int rowStart = sourceOffset + cqqa * row;
			int destinationIndex = row * destinationStride + destinationOffset;
			int shift = startShift;
			for (int column = 0; column < width; column++)
			{
				int sourceIndex = column * cqrl + rowStart;
				byte first = source[sourceIndex++];
				byte second = source[sourceIndex++];
				byte third = source[sourceIndex++];
				byte fourth = source[sourceIndex];
				int rgb = (fourth << 24) | (third << 16) | (second << 8) | first;
				int index = cqri.bxqw(rgb);
				// Indices above cqrh are replaced with cqqk before packing.
				if (index > cqrh)
				{
					index = cqqk;
				}
				byte bits = (byte)(index << shift);
				agox |= bits;
				shift -= cqpw;
				// Writes agox and resets it to zero when the shift goes negative or at the last
				// column, so each row ends on a byte boundary, and the next byte starts at shift
				// cqrj.
				if (shift < 0 || column + 1 == width)
				{
					shift = cqrj;
					destination[destinationIndex++] = agox;
					agox = 0;
				}
			}
		}
	}
}
