/*
 * Builds binary record payloads for a slicer cache and for sheet protection, lays out and draws
 * the horizontal bars of a chart series, holds key state for CipherCore3 calls, parses and checks
 * certificate-style structures, and produces and checks two-integer signatures over a message. The
 * record classes fill the inherited syh and syg fields in their constructors, so a record is
 * complete as soon as it is built. PiePainter.ComputeBarLayouts walks a series' points, places
 * each bar in the plot area, hands visible bars to DrawBar and returns one entry per kept bar.
 * PublicKeySigner must be configured before Split or Verify, since both read the key that
 * Configure stores.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Slicers;

internal class SlicerCacheHeader : RecordBase
{
	internal SlicerCacheHeader(SlicerCache cache)
	{
		// Payload is 13 bytes. Bytes 0-3 stay zero, bytes 4-7 and 8-11 hold chwb and chwa in the
		// platform's byte order, and byte 12 is a bit set built below.
		syh = 2077;
		syg = new byte[13];
		Array.Copy(BitConverter.GetBytes(cache.chwb), 0, syg, 4, 4);
		Array.Copy(BitConverter.GetBytes(cache.chwa), 0, syg, 8, 4);
		// Sort order sets bit 0 for None and bit 1 for Descending, and any other order leaves both
		// clear. Example: Descending with Last and chwf set gives 2 | 4 | 16 = 22.
		if (cache.chwe == SortOrder.None)
		{
			syg[12] |= 1;
		}
		else if (cache.chwe == SortOrder.Descending)
		{
			syg[12] |= 2;
		}
		if (cache.chwg == ItemsWithNoDataShowMode.Natural)
		{
			syg[12] |= 8;
		}
		else if (cache.chwg == ItemsWithNoDataShowMode.Last)
		{
			syg[12] |= 4;
		}
		if (cache.chwf)
		{
			syg[12] |= 16;
		}
	}
}

internal class CipherContext4 : FlagOperand
{
	/// <summary>
	/// Parsed once in the constructors and never replaced, so every call on the instance uses the
	/// same key.
	/// </summary>
	private readonly CipherCore3.CipherKeyState keyState;

	public static readonly int KeyLength = CipherCore3.agxd;

	/// <summary>
	/// Checks that the array is exactly KeyLength bytes before parsing from offset 0. The offset
	/// overload below skips this check and reads from the given position.
	/// </summary>
	public CipherContext4(byte[] key)
		: this(CheckLength(key), 0)
	{
	}

	public CipherContext4(byte[] key, int offset)
		: base(false)
	{
		keyState = ParseKey(key, offset);
	}

	public CipherContext4(Stream stream)
		: base(false)
	{
		byte[] array = new byte[KeyLength];
		// The stream must supply exactly KeyLength bytes, and a short read throws instead of
		// parsing a partial key.
		if (KeyLength != StreamUtil.axgd(stream, array))
		{
			throw new EndOfStreamException(StringTable.xjd(-301850376));
		}
		keyState = ParseKey(array, 0);
	}

	public CipherContext4(CipherCore3.CipherKeyState state)
		: base(false)
	{
		keyState = state ?? throw new ArgumentNullException(StringTable.xjd(-301850420));
	}

	public void Encrypt(byte[] buffer, int offset)
	{
		// Passes the key state to CipherCore3.agxq, which writes into buffer starting at offset.
		CipherCore3.agxq(keyState, buffer, offset);
	}

	public byte[] GetBytes()
	{
		// Fills a fresh zeroed array of KeyLength bytes through Encrypt, so the result depends
		// only on the key state.
		byte[] array = new byte[KeyLength];
		Encrypt(array, 0);
		return array;
	}

	public bool Process(CipherCore3.CipherAlgorithm algorithm, byte[] context, byte[] input, int inputOffset, int inputLength, byte[] output, int outputOffset)
	{
		// Both algorithms require a non-null context of at most 255 bytes. LEGACY also needs
		// inputLength to equal CipherCore3.agxc and does not pass the length on. Any other enum
		// value throws.
		switch (algorithm)
		{
		case CipherCore3.CipherAlgorithm.DEFAULT:
		{
			if (context == null)
			{
				throw new ArgumentNullException(StringTable.xjd(-301850567));
			}
			if (context.Length > 255)
			{
				throw new ArgumentOutOfRangeException(StringTable.xjd(-301850570));
			}
			return CipherCore3.agxq(output, outputOffset, keyState, context, input, inputOffset, inputLength);
		}
		case CipherCore3.CipherAlgorithm.LEGACY:
		{
			if (context == null)
			{
				throw new ArgumentNullException(StringTable.xjd(-301850589));
			}
			if (context.Length > 255)
			{
				throw new ArgumentOutOfRangeException(StringTable.xjd(-301850600));
			}
			if (CipherCore3.agxc != inputLength)
			{
				throw new ArgumentOutOfRangeException(StringTable.xjd(-301850603));
			}
			return CipherCore3.agxq(output, outputOffset, keyState, context, input, inputOffset);
		}
		default:
			throw new ArgumentOutOfRangeException(StringTable.xjd(-301850622));
		}
	}

	private static CipherCore3.CipherKeyState ParseKey(byte[] key, int offset)
	{
		// agxt signals a key it cannot parse by returning null, and that is turned into an
		// ArgumentException here.
		CipherCore3.CipherKeyState obj = CipherCore3.agxt(key, offset);
		if (obj != null)
		{
			return obj;
		}
		throw new ArgumentException(StringTable.xjd(-301849818));
	}

	private static byte[] CheckLength(byte[] key)
	{
		if (key.Length != KeyLength)
		{
			throw new ArgumentException(StringTable.xjd(-301850025) + KeyLength, StringTable.xjd(-301850497));
		}
		return key;
	}
}

internal class ExtensionParser
{
	/// <summary>
	/// Each method forwards to System.IO.Path or File, and only GetFileNameOf checks for null
	/// itself.
	/// </summary>
	internal static char PathSeparator()
	{
		return Path.DirectorySeparatorChar;
	}

	internal static string GetPathRoot(string path)
	{
		return Path.GetPathRoot(path);
	}

	internal static bool FileExists(string path)
	{
		return File.Exists(path);
	}

	internal static string GetFileNameOf(string path)
	{
		if (path == null)
		{
			return null;
		}
		return Path.GetFileName(path);
	}

	internal static string GetExtensionOf(string path)
	{
		return Path.GetExtension(path);
	}

	internal static string GetDirectoryOf(string path)
	{
		return Path.GetDirectoryName(path);
	}
}

internal struct PiePainter
{
	/// <summary>
	/// Bars run along X. Their thickness comes from the band height per category, and their length
	/// from the point value against the series maximum. Returns object[4] entries of series index,
	/// point index, clipped rectangle and a side flag. The list is empty when the series has no bar
	/// slot in its axis group.
	/// </summary>
	internal static ArrayList ComputeBarLayouts(RenderContext graphics, ChartTitle chart, ChartSeriesNode series, Rectangle plotArea, float origin, double baseValue, int categoryCount)
	{
		ArrayList arrayList = new ArrayList();
		AxisGroup axisGroup = series.aqgv();
		FormatConditionList canvas = chart.GetCanvas();
		ChartAxisScale axis;
		ChartAxisScale valueAxis;
		int slot;
		// The primary group pairs GetPrimaryAxis with GetTitleAxis as the value axis, and the
		// secondary group pairs GetSecondaryAxis with GetValueAxis. slot first holds the bar count
		// in the group.
		if (axisGroup == AxisGroup.Primary)
		{
			axis = chart.GetPrimaryAxis();
			valueAxis = chart.GetTitleAxis();
			slot = canvas.bqam(AxisGroup.Primary, ChartType2.Bar);
		}
		else
		{
			axis = chart.GetSecondaryAxis();
			valueAxis = chart.GetValueAxis();
			slot = canvas.bqam(AxisGroup.Secondary, ChartType2.Bar);
		}
		// num is the largest bcio() in the series, clamped to at least 0. num2 stays 0, so num -
		// num2 is the value span used to scale lengths.
		double num = 0.0;
		for (int k = 0; k < series.aqfl().Count; k++)
		{
			if (series.aqfl()[k].bcio() > num)
			{
				num = series.aqfl()[k].bcio();
			}
		}
		num = Math.Max(0.0, num);
		double num2 = 0.0;
		// On a log axis (bskp) the axis value and baseValue are converted with log10 and bsjt, so
		// they compare with the axis scale.
		double num3 = (valueAxis.bskp() ? DrawingUtils.Log10Safe(valueAxis.bsku()) : valueAxis.bsku());
		baseValue = (valueAxis.bskp() ? valueAxis.bsjt(baseValue) : baseValue);
		float num4 = (float)series.GetBarGap() / 100f;
		float num5 = (float)series.GetOpacity() / 100f;
		int num6;
		// Band count is categoryCount when bski() or zsx() holds, and otherwise one fewer with a
		// minimum of 1. Example: 5 categories give 4 bands, and 1 category gives 1 instead of 0.
		if (axis.bski() || chart.zsx())
		{
			num6 = categoryCount;
		}
		else
		{
			num6 = categoryCount - 1;
			if (num6 == 0)
			{
				num6 = 1;
			}
		}
		double num7 = (double)plotArea.Height / (double)num6;
		float num8 = 0f;
		int num9 = slot;
		// From here slot is this series' position among the group's bars, and -1 means the series
		// has no place, so nothing is laid out.
		slot = canvas.bqam(series, axisGroup, ChartType2.Bar);
		if (slot == -1)
		{
			return new ArrayList();
		}
		int num10 = series.GetIndex();
		DataPointCollection points = series.GetSeriesCollection();
		for (int j = 0; j < points.Count; j++)
		{
			ChartElement3 point = points.GetPointAt(j);
			// Thickness is band / (n - gap*(n-1) + num5). Example: band 100, n=2, gap 0.5, num5
			// 1.5 gives 100/3 ≈ 33.3, so each slot steps 33.3 - 16.7 = 16.7 and slot 1 starts at
			// 25 + 16.7 ≈ 41.7.
			float num11 = (float)num7 / ((float)num9 - num4 * ((float)num9 - 1f) + num5);
			float num12 = num11 * num4;
			float num13 = num11 * num5;
			num8 = (float)(slot * (num11 - num12));
			float num14 = (float)num7 * j + num13 / 2f + num8;
			if (!axis.bski() && !chart.zsx())
			{
				num14 -= (float)(num7 / 2.0);
			}
			// Without bskq the position is mirrored so the first category sits at the bottom of
			// the plot area. With bskq it is only offset by the top edge.
			if (!axis.bskq())
			{
				num14 = (float)plotArea.Y + (float)plotArea.Height - num14 - num11;
			}
			else
			{
				num14 += (float)plotArea.Y;
			}
			if (point != null && !point.bcib())
			{
				double a = Math.Max(0.0, point.bcio());
				float num15 = (float)(num - num2);
				float num16 = 0f;
				if ((double)num15 != 0.0)
				{
					// Length is (baseValue - a) / span * width. For a above baseValue it is
					// negative, and the sign is handled further down.
					num16 = (float)((baseValue - a) / (double)num15 * (double)plotArea.Width);
				}
				// Lengths under one pixel are pushed to ±1 so small values stay visible. They
				// become 0 only when the length is under 0.1 and the axis value is over 1e8
				// (negative side) or 1e7 (positive side) times the value.
				if (num16 < 0f && num16 > -1f)
				{
					if (Math.Abs(num16) < 0.1 && num3 / Math.Abs(a) > 1E+08)
					{
						num16 = 0f;
					}
					else
					{
						num16 = -1f;
					}
				}
				if (num16 > 0f && num16 < 1f)
				{
					if ((double)Math.Abs(num16) < 0.1 && num3 / Math.Abs(a) > 1E+07)
					{
						num16 = 0f;
					}
					else
					{
						num16 = 1f;
					}
				}
				bool flag = false;
				if (num16 == 0f)
				{
					flag = true;
				}
				DataLabel label = series.GetFillFormat();
				PointF pointF = new PointF(origin, num14 + num11 / 2f);
				double dst = 0.0;
				double src = 0.0;
				float wrnNumber = 0f;
				float wrnNonNumber = 0f;
				// Error-range ends are converted to pixels only for a label whose vgc() is not
				// None and a point without bcif(). On a log axis they are measured from the
				// value's own pixel position.
				if (label != null && label.vgc() != Alignment.None && !point.bcif())
				{
					ErrorBarDrawer.ComputeValueRange(valueAxis, label, a, j, series.GetSeriesCollection(), categoryCount, ref dst, ref src);
					if (!valueAxis.bskp())
					{
						wrnNumber = (float)dst / (float)(num - num2) * (float)plotArea.Width;
						wrnNonNumber = (float)src / (float)(num - num2) * (float)plotArea.Width;
					}
					else
					{
						float num17 = (float)a / (float)(num - num2) * (float)plotArea.Width;
						wrnNumber = num17 - (float)dst / (float)(num - num2) * (float)plotArea.Width;
						wrnNonNumber = (float)src / (float)(num - num2) * (float)plotArea.Width - num17;
					}
					if (!valueAxis.bskq())
					{
						pointF.X -= num16;
					}
					else
					{
						pointF.X += num16;
					}
				}
				// vfx runs for any non-null label, with zero ranges when the block above was
				// skipped.
				label?.vfx(pointF, wrnNumber, wrnNonNumber);
				float num18 = origin;
				// Makes the length positive. The left edge moves left by the length for negative
				// lengths when bskq holds, and for positive lengths when it does not. Half of the
				// width left over beside the bar is then added.
				if (valueAxis.bskq())
				{
					if ((double)num16 < 0.0)
					{
						num16 = 0f - num16;
						num18 -= num16;
					}
				}
				else if ((double)num16 < 0.0)
				{
					num16 = 0f - num16;
				}
				else
				{
					num18 -= num16;
				}
				num18 += ((float)plotArea.Width - num16) / 2f;
				RectangleF rectangleF = new RectangleF(num18, num14, num16, num11);
				// area keeps the unclipped rectangle, because the side flag below is judged from
				// the bar's unclipped centre.
				RectangleF area = new RectangleF(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
				// Horizontal clipping trims to the plot area. The right edge is allowed one pixel
				// of slack before trimming.
				if (rectangleF.X < (float)plotArea.X)
				{
					rectangleF.Width -= (float)plotArea.X - rectangleF.X;
					rectangleF.X = plotArea.X;
				}
				if (rectangleF.Right > (float)(plotArea.Right + 1))
				{
					rectangleF.Width -= rectangleF.Right - (float)plotArea.Right;
				}
				// Bars lying wholly above or below the plot area are dropped. Others are trimmed
				// at the top or bottom.
				if (!(rectangleF.Bottom < (float)plotArea.Y) && !(rectangleF.Y > (float)plotArea.Bottom))
				{
					if (rectangleF.Y < (float)plotArea.Y)
					{
						rectangleF.Height -= (float)plotArea.Y - rectangleF.Y;
						rectangleF.Y = plotArea.Y;
					}
					else if (rectangleF.Bottom > (float)plotArea.Bottom)
					{
						rectangleF.Height -= rectangleF.Bottom - (float)plotArea.Bottom;
					}
					// Bars clipped to less than about a third of their thickness are skipped.
					// Example: thickness 33.3 drops clipped heights below 9.8.
					if (!(rectangleF.Height + 1f < (num11 - 1f) / 3f))
					{
						// Zero-length bars are not drawn but can still be returned.
						if (!flag)
						{
							DrawBar(graphics, point, rectangleF, origin, valueAxis, plotArea);
						}
						object[] array = new object[4];
						bool flag2;
						// Side flag is false when the bar centre lies left of origin. Otherwise it
						// is true for a non-zero value, and for a zero value it is true unless
						// bskq holds.
						if ((double)(area.X + num16 / 2f) < origin)
						{
							flag2 = false;
						}
						else if (a != 0.0)
						{
							flag2 = true;
						}
						else
						{
							flag2 = ((!valueAxis.bskq()) ? true : false);
						}
						array[0] = num10;
						array[1] = j;
						array[2] = rectangleF;
						array[3] = flag2;
						bool flag3 = true;
						if ((num2 > 0.0 && a < num2) || (num < 0.0 && a > num))
						{
							flag3 = false;
						}
						// Only points with a positive value are returned.
						if (flag3 && a > 0.0)
						{
							arrayList.Add(array);
						}
					}
				}
			}
		}
		return arrayList;
	}

	private static void DrawBar(RenderContext graphics, ChartElement3 point, RectangleF rect, float leftPoint, ChartAxisScale valueAxis, Rectangle plotArea)
	{
		// Clipping to the plot area grown by one pixel on each side lets borders on the edges
		// show. The graphics state is saved first and restored at the end so the clip does not
		// leak to later drawing.
		Rectangle clipRect = new Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
		clipRect.Inflate(1, 1);
		GraphicsState gs = graphics.Save();
		graphics.SetClip(clipRect);
		// The rectangle is stored on the point only when there is a border (acpu() non-zero) or
		// bgxr() holds on the fill.
		if (point.GetLineFormat().acpu() != 0 || point.GetFillFormat().bgxr())
		{
			point.bcib(new RectangleF(rect.X, rect.Y, rect.Width, rect.Height));
		}
		ChartGeometry.ApplyDefaultBorder(point);
		if (point.GetLineFormat().acpu() != 0)
		{
			// For a custom layout, bgph is given true and then the point's value before the border
			// is drawn.
			if (point.GetLineFormat().acqc() && point.GetLineFormat().acqd().wfd() == ChartLayoutOption.Custom)
			{
				point.GetLineFormat().acqd().wfc().bgph(true);
				point.GetLineFormat().acqd().wfc().bgph(point.bcio());
			}
			// Borders are skipped for bars no wider than 0.1 pixel. The fill is drawn regardless.
			if (rect.Width > 0.1f)
			{
				point.GetLineFormat().bxdv(rect);
			}
		}
		point.GetFillFormat().aohy(rect);
		graphics.RestoreState(gs);
	}
}

internal partial class CertificateParameters : WritableContent
{
	/// <summary>
	/// Always set to Asn1Integer.axfp. The other three parts must be non-null and are written after
	/// it in a fixed order.
	/// </summary>
	private readonly Asn1Integer curve;

	private readonly StoredArgs domainParameters;

	private readonly FunctionWrapper publicPoint;

	private readonly BodyBlock seed;

	public CertificateParameters(StoredArgs parameters, FunctionWrapper point, BodyBlock seedBlock)
	{
		curve = Asn1Integer.axfp;
		domainParameters = parameters ?? throw new ArgumentNullException(StringTable.xjd(-301986515));
		publicPoint = point ?? throw new ArgumentNullException(StringTable.xjd(-301986534));
		seed = seedBlock ?? throw new ArgumentNullException(StringTable.xjd(-301986537));
	}

	/// <summary>
	/// Null gives null, an existing instance is returned as is, and anything else is read through
	/// Asn1Collection.FromObject.
	/// </summary>
	public static CertificateParameters FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is CertificateParameters result)
		{
			return result;
		}
		return new CertificateParameters(Asn1Collection.FromObject(obj));
	}

	public static CertificateParameters FromKeyPair(CellRangeExpression expression, bool isExplicit)
	{
		return new CertificateParameters(Asn1Collection.FromStream(expression, isExplicit));
	}

	/// <summary>
	/// Same as FromKeyPair but reads through FromStreamOptional.
	/// </summary>
	public static CertificateParameters FromKeyPairRaw(CellRangeExpression expression, bool isExplicit)
	{
		return new CertificateParameters(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public Asn1Integer Curve()
	{
		return curve;
	}

	public StoredArgs DomainParameters()
	{
		return domainParameters;
	}

	public FunctionWrapper PublicPoint()
	{
		return publicPoint;
	}

	public BodyBlock Seed()
	{
		return seed;
	}

	public override BinaryObject Open()
	{
		// Encodes the four parts as a DER sequence in the order curve, domain parameters, public
		// point, seed.
		return new DerSequence(new WritableContent[4] { curve, domainParameters, publicPoint, seed });
	}
}

internal class CertificateHolder4
{
	/// <summary>
	/// binding is built only when the pair has parameters and stays null otherwise. Validate and
	/// GetFieldEncoded branch on it.
	/// </summary>
	private readonly IdentifierPair holder;

	private readonly BindingInfo binding;

	public CertificateHolder4(IdentifierPair pair)
	{
		holder = pair ?? throw new ArgumentNullException();
		if (pair.GetParameters() != null)
		{
			binding = new BindingInfo(pair.GetParameters());
		}
	}

	public CertificateHolder4(byte[] bytes)
		: this(Parse(bytes))
	{
	}

	public CertificateHolder4(Stream stream)
		: this(Parse(stream))
	{
	}

	private static IdentifierPair Parse(byte[] bytes)
	{
		try
		{
			// A null parse result becomes an IOException. IOExceptions pass through unchanged, and
			// any other failure is wrapped with its text appended to the message.
			return IdentifierPair.FromObject(BinaryObject.FromBytes(bytes) ?? throw new IOException(StringTable.xjd(-301660191)));
		}
		catch (IOException)
		{
			throw;
		}
		catch (Exception cause)
		{
			throw new KeyNotFoundException(StringTable.xjd(-301660359) + cause, cause);
		}
	}

	private static IdentifierPair Parse(Stream stream)
	{
		try
		{
			return IdentifierPair.FromObject(BinaryObject.ReadFrom(stream) ?? throw new IOException(StringTable.xjd(-301660191)));
		}
		catch (IOException)
		{
			throw;
		}
		catch (Exception cause)
		{
			throw new KeyNotFoundException(StringTable.xjd(-301660359) + cause, cause);
		}
	}

	public int Version()
	{
		return holder.GetAlgorithm().avzt().axfx();
	}

	public string SubjectString()
	{
		// Joins lba() of each element of avzu with no separator. Returns null when avzu is absent
		// and an empty string when it has no elements.
		if (holder.GetAlgorithm().avzu() == null)
		{
			return null;
		}
		StringBuilder stringBuilder = new StringBuilder();
		ExtensionA avzu = holder.GetAlgorithm().avzu();
		for (int i = 0; i < avzu.blsw(); i++)
		{
			stringBuilder.Append(avzu[i].lba());
		}
		return stringBuilder.ToString();
	}

	public ExtraData Issuer()
	{
		if (holder.GetAlgorithm().avzv() == null)
		{
			return null;
		}
		return new ExtraData(holder.GetAlgorithm().avzv());
	}

	public BindingInfo Extensions()
	{
		return binding;
	}

	public void Validate(CertificateValidationRequest request)
	{
		BindingInfo info = Extensions();
		// Checks run in a fixed order and the first failure throws a BindingException: ryw match,
		// version 0 or 1, rys match, byte comparison, at least one of the two signed attributes
		// present, and auue match when set.
		if (info != null)
		{
			BindingDescriptor descriptor = info.GetVerifier();
			if (request.ryw() != null && !request.ryw().Equals(descriptor.bwdp()))
			{
				throw new BindingException(StringTable.xjd(-301660388));
			}
			if (Version() != 0 && Version() != 1)
			{
				throw new BindingException(StringTable.xjd(-301660311));
			}
			if (!descriptor.bwdr().Equals(request.rys()))
			{
				throw new BindingException(StringTable.xjd(-301660999));
			}
			if (!ArrayCopier.acrq(request.ryt().annh(), descriptor.bwds().annh()))
			{
				throw new BindingException(StringTable.xjd(-301661055));
			}
			ConnectorPair[] array = info.GetSignedAttributes();
			ConnectorPair first = array[ChartRecordKeys.ChartKey116];
			ConnectorPair second = array[ChartRecordKeys.ChartKey117];
			if (first == null && second == null)
			{
				throw new BindingException(StringTable.xjd(-301660972));
			}
			if (request.ryo().auue() != null && !request.ryo().auue().IsSameAs((BinaryObject)descriptor.bwdv().bmlf()))
			{
				throw new BindingException(StringTable.xjd(-301661148));
			}
		}
		else if (Version() == 0 || Version() == 1)
		{
			throw new BindingException(StringTable.xjd(-301661064));
		}
	}

	public byte[] GetEncoded()
	{
		return holder.ToBytes();
	}

	public byte[] GetFieldEncoded(string name)
	{
		WritableContent content = holder;
		// For the one name matched from the string table, only the algorithm part, plus the
		// binding source's ulz() when a binding exists, is encoded instead of the whole holder.
		if (StringTable.xjd(-301979986).Equals(name))
		{
			content = ((binding == null) ? new ArraySequence(holder.GetAlgorithm()) : new ArraySequence(holder.GetAlgorithm(), binding.GetSource().ulz()));
		}
		return content.ToBytesOf(name);
	}
}

internal class EmptyMarker6
{
}

internal class SheetProtectionRecord : RecordBase
{
	internal SheetProtectionRecord(Protection protection)
	{
		syh = 678;
		DataBlock block = protection.cgvu();
		// Payload is 68 bytes plus the measured block. Example: a 10-byte block gives 78 bytes.
		int jk = 68;
		jk += ShapeDataPacket.MeasureBlock(block);
		syg = new byte[jk];
		System.Array.Copy(BitConverter.GetBytes(block.abkl), 0, syg, 0, 4);
		// The flags are written starting at offset 2, and the block goes at the offset this call
		// returns.
		int offset = ProtectionOptionsRecord2.WriteProtectionFlags(protection, syg, 2);
		ShapeDataPacket.WriteBlock(block, syg, offset);
	}
}

internal class PublicKeySigner : IEncodedInteger
{
	/// <summary>
	/// With IsProbablePrime() true, Split calls Verify on it with the message. Otherwise Generate
	/// uses derivedKey, which Configure creates only in that case.
	/// </summary>
	protected readonly IPrimeGenerator kCalculator;

	protected FormatKeyBase publicKey;

	protected RandomSource3 derivedKey;

	[System.Runtime.CompilerServices.SpecialName]
	public string Text()
	{
		return StringTable.xjd(-301792500);
	}

	public PublicKeySigner()
	{
		kCalculator = new RandomScalarGenerator();
	}

	public PublicKeySigner(IPrimeGenerator calculator)
	{
		kCalculator = calculator;
	}

	public void Configure(bool forSigning, CipherParameters parameters)
	{
		if (forSigning)
		{
			// Signing unwraps the parameters, which must be a BigIntegerKey3, and takes a random
			// source that DeriveKey keeps only when the calculator needs it.
			parameters = KeyConverter2.akhe(parameters, out var random);
			if (!(parameters is BigIntegerKey3))
			{
				throw new CustomException(StringTable.xjd(-301845303));
			}
			publicKey = (BigIntegerKey3)parameters;
			RandomSource3 source = DeriveKey(!kCalculator.IsProbablePrime(), random);
			derivedKey = source;
		}
		else
		{
			// Checking stores a DhPublicKey and clears derivedKey, so Split after this fails on
			// the cast to BigIntegerKey3.
			if (!(parameters is DhPublicKey))
			{
				throw new CustomException(StringTable.xjd(-301845466));
			}
			publicKey = (DhPublicKey)parameters;
			derivedKey = null;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public Org.BouncyCastle.Math.BigInteger Value()
	{
		return publicKey.GetFormatKey().GetQ();
	}

	public Org.BouncyCastle.Math.BigInteger[] Split(byte[] message)
	{
		DsaParameters2 parameters = publicKey.GetFormatKey();
		Org.BouncyCastle.Math.BigInteger bigInteger = parameters.GetQ();
		Org.BouncyCastle.Math.BigInteger bigInteger2 = ToMessageInteger(bigInteger, message);
		Org.BouncyCastle.Math.BigInteger f = ((BigIntegerKey3)publicKey).GetValue();
		if (kCalculator.IsProbablePrime())
		{
			kCalculator.Verify(bigInteger, f, message);
		}
		else
		{
			kCalculator.Generate(bigInteger, derivedKey);
		}
		// r comes from G, the candidate and P, reduced by Q. s combines the inverse of the
		// candidate with the message integer, the key value and r, reduced by Q.
		Org.BouncyCastle.Math.BigInteger bigInteger3 = kCalculator.Candidate();
		Org.BouncyCastle.Math.BigInteger bigInteger9 = parameters.GetG().cjla(bigInteger3, parameters.GetP()).cjlc(bigInteger);
		Org.BouncyCastle.Math.BigInteger inverse = BigIntegerGenerator.ModInverse(bigInteger, bigInteger3);
		Org.BouncyCastle.Math.BigInteger bigInteger10 = inverse.cjln(bigInteger2.cjky(f.cjln(bigInteger9)));
		Org.BouncyCastle.Math.BigInteger bigInteger8 = bigInteger10.cjlc(bigInteger);
		Org.BouncyCastle.Math.BigInteger[] array = new Org.BouncyCastle.Math.BigInteger[2];
		array[0] = bigInteger9;
		array[1] = bigInteger8;
		return array;
	}

	public bool Verify(byte[] message, Org.BouncyCastle.Math.BigInteger r, Org.BouncyCastle.Math.BigInteger s)
	{
		DsaParameters2 parameters = publicKey.GetFormatKey();
		Org.BouncyCastle.Math.BigInteger bigInteger = parameters.GetQ();
		Org.BouncyCastle.Math.BigInteger bigInteger5 = ToMessageInteger(bigInteger, message);
		// r and s are rejected when cjlm() is not positive or when Q is not greater than them. The
		// value rebuilt from G, the stored key, P and Q must then equal r.
		if (r.cjlm() <= 0 || bigInteger.CompareTo(r) <= 0)
		{
			return false;
		}
		if (s.cjlm() <= 0 || bigInteger.CompareTo(s) <= 0)
		{
			return false;
		}
		Org.BouncyCastle.Math.BigInteger inverse = BigIntegerGenerator.TryModInverse(bigInteger, s);
		Org.BouncyCastle.Math.BigInteger bigInteger6 = bigInteger5.cjln(inverse).cjlc(bigInteger);
		Org.BouncyCastle.Math.BigInteger bigInteger7 = r.cjln(inverse).cjlc(bigInteger);
		Org.BouncyCastle.Math.BigInteger p = parameters.GetP();
		bigInteger6 = parameters.GetG().cjla(bigInteger6, p);
		bigInteger7 = ((DhPublicKey)publicKey).GetValue().cjla(bigInteger7, p);
		return bigInteger6.cjln(bigInteger7).cjlc(p).cjlc(bigInteger).Equals(r);
	}

	protected Org.BouncyCastle.Math.BigInteger ToMessageInteger(Org.BouncyCastle.Math.BigInteger n, byte[] message)
	{
		// Uses at most n.cjlc() / 8 leading bytes as an unsigned big-endian number. Example: if
		// cjlc() gives 160, a 32-byte message contributes its first 20 bytes.
		int num = Math.Min(message.Length, n.cjlc() / 8);
		return new Org.BouncyCastle.Math.BigInteger(1, message, 0, num);
	}

	protected RandomSource3 DeriveKey(bool needed, RandomSource3 random)
	{
		// Returns null when no source is needed. That is safe because Split reads derivedKey only
		// on the Generate path.
		if (needed)
		{
			return QueryFactory.Create(random);
		}
		return null;
	}
}
