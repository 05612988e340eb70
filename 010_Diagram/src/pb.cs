/*
 * These are diagram-reading helpers. FillStyle is filled by one of five loaders (legacy fields,
 * legacy image stream, trailing raw image, versioned fields, or image with a header) and later
 * turns its state into a GDI+ brush through CreateBrush. ArcToRow reads the X, Y and A cells of an
 * arc row with their unit formulas, then resolves units against the matching row of the master
 * shape. CommandRunner scans tokens once processing ends and runs an arrow processor on each
 * matching name, while the remaining types are small records and formula nodes with fixed kinds.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Diagram;

internal sealed class FillStyle : IUnsignedValue
{
	/// <summary>
	/// Exposed through Mask and Ordinal; only Load and LoadImage overwrite it while reading.
	/// </summary>
	private uint flags;
	private FillKind2 fillType;
	private Color foreColor;
	private Color backColor;
	private HatchKind hatchStyle;
	private Brush brush;
	private Image image;
	private WrapMode wrapMode;
	/// <summary>
	/// With these defaults, CreateBrush on a fresh instance yields a white SolidBrush.
	/// </summary>
	internal FillStyle()
	{
		fillType = FillKind2.Solid;
		foreColor = Color.White;
		backColor = Color.Empty;
		hatchStyle = HatchKind.Horizontal;
	}

	/// <summary>
	/// Reads a 16-bit fill kind, a color and a 16-bit hatch kind in that order; flags and backColor
	/// stay unchanged.
	/// </summary>
	internal void LoadLegacy(ExtendedBinaryReader e)
	{
		fillType = (FillKind2)e.ReadInt16();
		foreColor = e.ReadColor();
		hatchStyle = (HatchKind)e.ReadInt16();
	}

	internal void LoadLegacyImage(ExtendedBinaryReader e)
	{
		fillType = FillKind2.Texture;
		wrapMode = WrapMode.Tile;
		// The as cast leaves image null when the decoded image is not a Bitmap, and CreateBrush
		// then returns null.
		image = Image.FromStream(e.BaseStream) as Bitmap;
	}

	internal void LoadRawImage(ExtendedBinaryReader e)
	{
		fillType = FillKind2.Texture;
		wrapMode = WrapMode.Tile;
		// Takes every byte left in the stream; for example, length 1000 at position 200 gives 800
		// bytes.
		int num = (int)(e.BaseStream.Length - e.BaseStream.Position);
		image = ImageFormatDetector.LoadBitmapFromReader(e, num);
	}

	internal void Load(ExtendedBinaryReader2 e)
	{
		flags = e.ReadUInt32();
		fillType = (FillKind2)e.ReadUInt32();
		foreColor = e.ReadColorRgb();
		hatchStyle = (HatchKind)e.ReadInt32();
	}

	/// <summary>
	/// The header holds flags and then five ints; the first and fourth ints are read only to skip
	/// them.
	/// </summary>
	internal void LoadImage(ExtendedBinaryReader2 e)
	{
		flags = e.ReadUInt32();
		fillType = FillKind2.Texture;
		wrapMode = WrapMode.Tile;
		e.ReadInt32();
		int num = e.ReadInt32();
		int num2 = e.ReadInt32();
		e.ReadInt32();
		int bitsPerPixelNumber = e.ReadInt32();
		// Any failure in seeking or decoding is swallowed, so image keeps its previous value (null
		// on a fresh instance).
		try
		{
			// Flags plus five ints is 24 bytes, so the offset num counts from 8 bytes before the
			// flags; with flags at P and num 40, the image starts at P+32.
			e.BaseStream.Position = e.BaseStream.Position - 16L - 16L + (long)num;
			image = ImageFormatDetector.LoadBitmapSafe(e, num2, bitsPerPixelNumber);
		}
		catch
		{
		}
	}

	/// <summary>
	/// The new brush is also kept in the brush field, so a fill kind outside the switch returns
	/// whatever brush was stored last. The matrix only affects texture brushes, and the hatch kind
	/// is cast to HatchStyle by its numeric value.
	/// </summary>
	internal Brush CreateBrush(Matrix e)
	{
		switch (fillType)
		{
		case FillKind2.Hollow:
			return null;
		case FillKind2.Solid:
			brush = new SolidBrush(foreColor);
			break;
		case FillKind2.Hatched:
			brush = new HatchBrush((HatchStyle)hatchStyle, foreColor, backColor);
			break;
		case FillKind2.Texture:
			if (image == null)
			{
				return null;
			}
			brush = new TextureBrush(image);
			((TextureBrush)brush).Transform = e;
			((TextureBrush)brush).WrapMode = wrapMode;
			break;
		}
		return brush;
	}

	RecordKind IUnsignedValue.Context()
	{
		return RecordKind.Fill;
	}

	public uint Mask()
	{
		return flags;
	}

	public void Ordinal(uint e)
	{
		flags = e;
	}

	internal FillKind2 GetFillType()
	{
		return fillType;
	}

	internal void SetFillType(FillKind2 e)
	{
		fillType = e;
	}

	internal Color GetForeColor()
	{
		return foreColor;
	}

	internal void SetForeColor(Color e)
	{
		foreColor = e;
	}

	internal Color GetBackColor()
	{
		return backColor;
	}

	internal void SetBackColor(Color e)
	{
		backColor = e;
	}

	internal HatchKind GetHatchStyle()
	{
		return hatchStyle;
	}

	internal void SetHatchStyle(HatchKind e)
	{
		hatchStyle = e;
	}
}

internal sealed class DefaultRecord3 : TextNodeBase
{
	public DefaultRecord3()
		: base(1, StringTable.GetString2(-231448328), 16423)
	{
	}
}

internal sealed class ArcToRow : FormulaRecordReader
{
	private ArcTo row;

	private Geom geom;

	private byte[] data;

	/// <summary>
	/// Both constructors keep the record bytes so OnEndRead can read the byte at offset 28.
	/// </summary>
	public ArcToRow(DocumentContext2 context, Geom geom, ArcTo row, BlockSegment segment)
		: base(context, segment.GetData(), row.GetRowState(), 29)
	{
		this.geom = geom;
		this.row = row;
		data = segment.GetData();
	}

	public ArcToRow(DocumentContext2 context, Geom geom, ArcTo row, byte[] data)
		: base(context, data, row.GetRowState(), 29)
	{
		this.geom = geom;
		this.row = row;
		this.data = data;
	}

	protected override void OnEndRead()
	{
		int metaDataShift = (int)data[28];
		// Inherited formulas come from the master geometry with the same IX and then its arc row
		// with the same IX; a gap at any level passes null.
		Geom operatingGeomOrigin = ((GetMasterShape() == null || GetMasterShape().Geoms == null) ? null : GetMasterShape().Geoms.GetByIX(geom.IX));
		ArcTo arcTo = ((operatingGeomOrigin == null) ? null : operatingGeomOrigin.CoordinateCol.ArcToCol.GetByIX(row.IX));
		// Each cell gets its own index (0, 1, 2) and bit value (1, 2, 4).
		ResolveUnitFormula(row.X.Ufe, (arcTo == null) ? null : arcTo.X.Ufe, 0, metaDataShift, 1);
		ResolveUnitFormula(row.Y.Ufe, (arcTo == null) ? null : arcTo.Y.Ufe, 1, metaDataShift, 2);
		ResolveUnitFormula(row.A.Ufe, (arcTo == null) ? null : arcTo.A.Ufe, 2, metaDataShift, 4);
	}

	protected override void OnRead()
	{
		ReadX();
		ReadY();
		ReadA();
	}

	/// <summary>
	/// The field indexes step by 9 per cell: X uses 0 and 1, Y uses 9 and 10, A uses 18 and 19,
	/// with the unit formula read before the value.
	/// </summary>
	private void ReadX()
	{
		ReadValue(row.X.Ufe, 0);
		ReadValue(row.X, 1);
	}

	private void ReadY()
	{
		ReadValue(row.Y.Ufe, 9);
		ReadValue(row.Y, 10);
	}

	private void ReadA()
	{
		ReadValue(row.A.Ufe, 18);
		ReadValue(row.A, 19);
	}
}

internal sealed class Markers
{
	internal sealed class ReservedMarkerA
	{
		public ReservedMarkerA()
		{
		}
	}

	internal sealed class ReservedMarkerB
	{
		public ReservedMarkerB()
		{
		}
	}

	internal sealed class ReservedMarkerC
	{
		public ReservedMarkerC()
		{
		}
	}

	internal sealed class ReservedMarkerD
	{
		public ReservedMarkerD()
		{
		}
	}

	internal sealed class ReservedMarkerE
	{
		public ReservedMarkerE()
		{
		}
	}
}

internal sealed class CommandRunner : ProcessorBase
{
	private ArrowSettings settings;

	public CommandRunner(ArrowSettings e, DisposableBase f)
		: base(e.GetShape(), f)
	{
		settings = e;
	}

	/// <summary>
	/// The name is cleared before the first read, and every matching token runs Execute, so two
	/// matches run the arrow processor twice.
	/// </summary>
	protected override void OnEnd()
	{
		TokenReader v = new TokenReader();
		v.SetName(string.Empty);
		while (ReaderHelper.ReadNext(v, GetOwner().GetReader()))
		{
			if (v.GetName() == StringTable.GetString2(-231361027))
			{
				Execute();
			}
		}
	}

	protected void RegisterCommand()
	{
		GetOptions().Register(StringTable.GetString2(-231361027), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231361038)) });
	}

	/// <summary>
	/// Each call builds a new ArrowProcessor from the current arrow style and source.
	/// </summary>
	public void Execute()
	{
		new ArrowProcessor(settings.GetArrowStyle(), GetSource()).Run();
	}
}

internal sealed class ByteMarker : NamedStringRecord
{
	public ByteMarker(byte[] e, int f)
		: base(e, f, StringTable.GetString2(-231434116), 1073742011)
	{
	}

	public ByteMarker()
		: base(StringTable.GetString2(-231434116), 1073742011)
	{
	}

	/// <summary>
	/// Both constructors share the same name and id, and this record type code is fixed at 123.
	/// </summary>
	protected override byte GetRecordType()
	{
		return 123;
	}
}

internal sealed class StringNode : FormulaBase
{
	internal StringNode()
	{
	}

	private StringNode(string e, FormulaKind f)
		: base(e, f)
	{
	}

	/// <summary>
	/// The count part is added before the reference part.
	/// </summary>
	internal static StringNode CreateWithParts(string text, Reference reference, int count)
	{
		StringNode result = new StringNode(text, FormulaKind.Composite);
		result.AddPart(count);
		result.AddPart(reference);
		return result;
	}

	internal static StringNode CreateNamed(string x)
	{
		return new StringNode(x, FormulaKind.Named);
	}

	internal static StringNode CreateTagged(string x)
	{
		return new StringNode(x, FormulaKind.Tagged);
	}
}
