/*
 * Holds small internal helpers that work independently of one another. QNameValidator checks
 * qualified names by splitting at the first colon and validating each part character by character.
 * Chunk holds an offset, length and byte buffer with value-style equality. LinkedAssociation
 * builds dictionary entries tied to a page and registers itself in that page's "StructParents"
 * array. ScalableShape keeps a captured base size and offset, and derives its scale and placement
 * transform from the current size and position compared with those values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal static class QNameValidator
{
	/// <summary>
	/// Gives the first character of a name a wider set of allowed characters than ASCII letters:
	/// colon, underscore, any letter, the listed code ranges, and any character that char.IsNumber
	/// accepts.
	/// </summary>
	private static bool IsNameStartChar(char a)
	{
		if (a != ':' && !char.IsLetter(a) && a != '_' && !CharClass.hakc(a, 192, 214) && !CharClass.hakc(a, 216, 246) && !CharClass.hakc(a, 248, 767) && !CharClass.hakc(a, 880, 893) && !CharClass.hakc(a, 895, 8191) && !CharClass.hakc(a, 8204, 8205) && !CharClass.hakc(a, 8304, 8591) && !CharClass.hakc(a, 11264, 12271) && !CharClass.hakc(a, 12289, 55295) && !CharClass.hakc(a, 63744, 64975) && !CharClass.hakc(a, 65008, 65533) && !CharClass.hakc(a, 65536, 983039))
		{
			return char.IsNumber(a);
		}
		return true;
	}

	/// <summary>
	/// Accepts every character IsNameStartChar accepts, plus hyphen, period, digits, middle dot,
	/// the two listed ranges and the double quote.
	/// </summary>
	private static bool IsNameChar(char a)
	{
		if (!IsNameStartChar(a) && a != '-' && a != '.' && !char.IsDigit(a) && a != '·' && !CharClass.hakc(a, 768, 879) && !CharClass.hakc(a, 8255, 8256))
		{
			return a == '"';
		}
		return true;
	}

	/// <summary>
	/// Null or empty input returns false before any index is read.
	/// </summary>
	public static bool IsValidNcName(string? a)
	{
		if (string.IsNullOrEmpty(a))
		{
			return false;
		}
		return IsValidNcName(a, 0, a.Length);
	}

	/// <summary>
	/// Checks the half-open span from b up to c. The first character is read before the loop runs,
	/// so callers must pass b &lt; c.
	/// </summary>
	private static bool IsValidNcName(string a, int b, int c)
	{
		int num = b;
		b = num + 1;
		if (!IsNameStartChar(a[num]))
		{
			return false;
		}
		while (b < c)
		{
			char c2 = a[b];
			int num2 = b + 1;
			if (!IsNameChar(c2))
			{
				return false;
			}
			b = num2;
		}
		return true;
	}

	/// <summary>
	/// Splits only at the first colon. For example, "ns:item" checks "ns" over [0,2), moves to
	/// index 3, sees 'i' rather than a second colon, and then checks "item" over [3,7).
	/// </summary>
	public static bool IsValidQName(string a)
	{
		int num = a.IndexOf(':');
		if (num == -1)
		{
			return IsValidNcName(a);
		}
		if (!IsValidNcName(a, 0, num))
		{
			return false;
		}
		num++;
		// A trailing colon, as in "ns:", leaves no local part, so it is rejected here before any
		// index past the end is read.
		if (num >= a.Length)
		{
			return false;
		}
		// Rejects a doubled colon such as "ns::x" straight after the prefix.
		if (a[num] == ':')
		{
			return false;
		}
		if (!IsValidNcName(a, num, a.Length))
		{
			return false;
		}
		return true;
	}
}
internal sealed class StringPair2
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string first;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string second;

	internal StringPair2(string a, string b)
	{
		first = a;
		second = b;
	}

	public string GetFirst()
	{
		return first;
	}

	public string GetSecond()
	{
		return second;
	}

	/// <summary>
	/// Only the second value can be replaced after construction; the first stays as given.
	/// </summary>
	public void SetSecond(string a)
	{
		second = a;
	}
}
internal sealed partial class Chunk
{
	private int offset;

	private int length;

	private byte[] data;

	public Chunk(int a, int b, byte[] c)
	{
		offset = a;
		length = b;
		data = c;
	}

	public int GetOffset()
	{
		return offset;
	}

	public void SetOffset(int a)
	{
		offset = a;
	}

	public int GetLength()
	{
		return length;
	}

	public void SetLength(int a)
	{
		length = a;
	}

	public byte[] GetData()
	{
		return data;
	}

	public void SetData(byte[] a)
	{
		data = a;
	}

	/// <summary>
	/// Copies the byte array into a new array, so changing the clone's bytes does not affect this
	/// instance.
	/// </summary>
	public object Clone()
	{
		Chunk obj = new Chunk();
		obj.offset = offset;
		obj.length = length;
		if (data != null)
		{
			obj.data = new byte[data.Length];
			Array.Copy(data, obj.data, data.Length);
		}
		return obj;
	}

	/// <summary>
	/// The buffer is hashed by the array's own hash code, which matches Equals comparing the buffer
	/// by object.Equals. For example, null data with length 4 and offset 2 gives
	/// ((1*31+0)*31+4)*31+2 = 29917.
	/// </summary>
	public override int GetHashCode()
	{
		int num = 1;
		num = num * 31 + (data != null ? data.GetHashCode() : 0);
		num = num * 31 + length;
		return num * 31 + offset;
	}

	public override bool Equals(object? a)
	{
		if (this == a)
		{
			return true;
		}
		if (a == null)
		{
			return false;
		}
		if (GetType() != a.GetType())
		{
			return false;
		}
		Chunk chunk2 = (Chunk)a;
		// object.Equals on two arrays compares references, so a Clone with copied bytes equals its
		// source only when data is null.
		if (!object.Equals(data, chunk2.data))
		{
			return false;
		}
		if (length != chunk2.length)
		{
			return false;
		}
		if (offset != chunk2.offset)
		{
			return false;
		}
		return true;
	}
}
internal sealed class NullState : ReportElement
{
	public override string ElementName()
	{
		return "afterBreakApartDocBuild";
	}

	/// <summary>
	/// On end, it only passes itself to LoadBindings; the other emit hooks do nothing.
	/// </summary>
	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public override void __n50b323796cabb963a867b9cc(LayoutNode6 a)
	{
	}

	public override void EmitBegin(LayoutNode6 a)
	{
	}
}
internal sealed class LinkedAssociation : DictionaryObjectBase
{
	/// <summary>
	/// When b is true, a must be non-null or the constructor throws. With a page, it adds itself to
	/// the page's "StructParents" array, creating and storing an empty array first if the key is
	/// missing or yields null. It then sets "K" and "Pg" when b is true, or "Pg" and
	/// "StructParents" when only a page is given.
	/// </summary>
	private LinkedAssociation(ITreeNode2 a, bool b)
		: base((DocumentContext)a)
	{
		if (b && a == null)
		{
			throw new ArgumentNullException("page", "The page parameter must be not null for the actual carry out.");
		}
		if (a != null)
		{
			INamedValueMap map = (INamedValueMap)(object)a.__ncb307a60288bfc4318d72642();
			IMutableNodeList list = null;
			if (map.ContainsKey("StructParents"))
			{
				list = map.GetChild("StructParents").GetSdl();
			}
			if (list == null)
			{
				list = PdfObjectFactory.CreateArray((DocumentContext)a);
				map.SetChild("StructParents", (IStreamObject)list);
			}
			list.Add((IStreamObject)this);
		}
		if (b)
		{
			GetDictionary().SetChild("K", (IStreamObject)PdfObjectFactory.CreateArray((DocumentContext)a));
			GetDictionary().SetChild("Pg", (IStreamObject)PdfObjectFactory.CreateArray((DocumentContext)a));
		}
		else if (a != null)
		{
			GetDictionary().SetChild("Pg", (IStreamObject)PdfObjectFactory.CreateArray((DocumentContext)a));
			GetDictionary().SetChild("StructParents", (IStreamObject)PdfObjectFactory.CreateArray((DocumentContext)a));
		}
	}

	protected sealed override ITreeNode2 WrapNode(IChannelState a)
	{
		return PdfObjectFactory.CreateActionFromReference(a);
	}

	protected sealed override ITreeNode2 WrapNode(ITreeNode2 a, bool b)
	{
		return new LinkedAssociation(a, b);
	}

	protected sealed override string GetKeyName()
	{
		return "K";
	}

	/// <summary>
	/// Takes the first item of each pair and returns them sorted in ascending numeric order.
	/// </summary>
	protected sealed override IStreamObject[] GetDefinedKeys()
	{
		ValuePair4[] pairs = __n7535d0428b4be4b2f722cfea();
		INumericValue[] keys = new INumericValue[__n7535d0428b4be4b2f722cfea().Length];
		for (int i = 0; i < pairs.Length; i++)
		{
			keys[i] = pairs[i].First().GetSm();
		}
		IComparer<INumericValue> comparer = new SortKeyComparer();
		Array.Sort<INumericValue>(keys, comparer);
		return keys;
	}

	protected sealed override void __ncee0bb28b9a7c15e03a99608(IStreamObject a, IStreamObject b)
	{
		// An item pair is accepted only when the key passes HasSm and the value passes HasWav;
		// anything else throws.
		if (!a.HasSm() || !b.HasWav())
		{
			throw new ArgumentException("Not acceptable items for the collection.");
		}
	}

	private sealed class SortKeyComparer : IComparer<INumericValue>
	{
		public int Compare(INumericValue a, INumericValue b)
		{
			// Compares the values as doubles; only an exact match returns 0.
			double num = a.DoubleValue();
			double num2 = b.DoubleValue();
			if (num < num2)
			{
				return -1;
			}
			if (num == num2)
			{
				return 0;
			}
			return 1;
		}
	}
}
internal sealed class ValueBinding : ModelBase
{
	public ValueBinding(string a, ReportElement b)
	{
		// Starts active, with the given string and target element stored in inherited fields.
		eqwd = a;
		target = b;
		isActive = true;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement a)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
	}
}
internal sealed class DigestComputer
{
	/// <summary>
	/// Only Sha1 and Sha256 are handled; any other value throws ArgumentException.
	/// </summary>
	internal static byte[] ComputeDigest(bay a, byte[] b)
	{
		if (a == bay.Sha1)
		{
			return new Sha1Hasher5().ComputeHash(b);
		}
		if (a == bay.Sha256)
		{
			return new Sha256Hasher().ComputeHash(b);
		}
		throw new ArgumentException("Hash algorithm is not supported.");
	}
}
internal sealed class ScalableShape : ElementGeometry
{
	private double baseHeight;

	private double baseWidth;

	private double offsetX;

	private double offsetY;

	/// <summary>
	/// Appends three steps: the negated base-frame center from GetCenter2, the factors a and b, and
	/// then the current center from GetCenter.
	/// </summary>
	public TransformMatrix4 ScaleAboutCenter(double a, double b)
	{
		PointF center = GetCenter2();
		PointF center2 = GetCenter();
		TransformMatrix4 matrix = new TransformMatrix4();
		matrix.ffsg(0f - center.X, 0f - center.Y, MatrixOrder.Append);
		matrix.ffsf((float)a, (float)b, MatrixOrder.Append);
		matrix.ffsg(center2.X, center2.Y, MatrixOrder.Append);
		return matrix;
	}

	public override TransformMatrix4 GetFullTransform()
	{
		TransformMatrix4 a = GetBaseTransform();
		TransformMatrix4 b = __n893c18609afef07e748f9589();
		a.ffsh(b, MatrixOrder.Append);
		return a;
	}

	/// <summary>
	/// Maps the base frame onto the current one. For example, base width 100, width 200, offsetX 10
	/// and X 50 give a scale of 2 and a translation of 50-2*10=30, so base point 10 lands on 50.
	/// </summary>
	public override TransformMatrix4 GetBaseTransform()
	{
		float num = ComputeScaleY();
		float num2 = ComputeScaleX();
		float a = (float)(GetX() - num2 * GetOffsetX());
		float b = (float)(GetY() - num * GetOffsetY());
		return new TransformMatrix4(num2, 0f, 0f, num, a, b);
	}

	private float ComputeScaleY()
	{
		// If either height is zero, the scale falls back to 1 so there is no division by zero.
		if (GetHeight() == 0.0 || GetBaseHeight() == 0.0)
		{
			return 1f;
		}
		return (float)(GetHeight() / GetBaseHeight());
	}

	private float ComputeScaleX()
	{
		if (GetWidth() == 0.0 || GetBaseWidth() == 0.0)
		{
			return 1f;
		}
		return (float)(GetWidth() / GetBaseWidth());
	}

	/// <summary>
	/// Makes the current size and position the new base, so the scales become 1 and
	/// GetBaseTransform's translation becomes 0.
	/// </summary>
	public void CaptureState()
	{
		SetBaseWidth(GetWidth());
		SetBaseHeight(GetHeight());
		SetOffsetX(GetX());
		SetOffsetY(GetY());
	}

	public override void Scale(double a, double b)
	{
		base.Scale(a, b);
		TransformMatrix4 matrix = new TransformMatrix4();
		PointF center = GetCenter();
		matrix.ffsg(0f - center.X, 0f - center.Y, MatrixOrder.Append);
		matrix.ffsf((float)a, (float)b, MatrixOrder.Append);
		matrix.ffsg(center.X, center.Y, MatrixOrder.Append);
		// Moves the offset point about the current center by the same factors, then scales the
		// base size by those factors.
		SetOffsetPoint(matrix.ffsd(GetOffsetPoint()));
		baseWidth *= a;
		baseHeight *= b;
	}

	public override ElementGeometry Clone()
	{
		ScalableShape clone = new ScalableShape();
		CopyTo(clone);
		return clone;
	}

	public override void Translate(float a, float b)
	{
		base.Translate(a, b);
		// Shifts the offsets by the same amounts passed to base.Translate.
		offsetX += a;
		offsetY += b;
	}

	protected void CopyTo(ScalableShape a)
	{
		// Copies the base-class state first, then the four fields kept by this class.
		base.CopyTo(a);
		a.baseHeight = baseHeight;
		a.baseWidth = baseWidth;
		a.offsetX = offsetX;
		a.offsetY = offsetY;
	}

	public double GetBaseWidth()
	{
		return baseWidth;
	}

	public void SetBaseWidth(double a)
	{
		baseWidth = a;
	}

	public double GetBaseHeight()
	{
		return baseHeight;
	}

	public void SetBaseHeight(double a)
	{
		baseHeight = a;
	}

	public PointF GetOffsetPoint()
	{
		return new PointF((float)GetOffsetX(), (float)GetOffsetY());
	}

	public void SetOffsetPoint(PointF a)
	{
		SetOffsetX(a.X);
		SetOffsetY(a.Y);
	}

	public double GetOffsetX()
	{
		return offsetX;
	}

	public void SetOffsetX(double a)
	{
		offsetX = a;
	}

	public double GetOffsetY()
	{
		return offsetY;
	}

	public void SetOffsetY(double a)
	{
		offsetY = a;
	}

	[SpecialName]
	public sealed override double GetLeft()
	{
		// The left edge is the position minus the captured X offset.
		return GetX() - GetOffsetX();
	}

	[SpecialName]
	public sealed override double GetTop()
	{
		return GetY() - GetOffsetY();
	}

	[SpecialName]
	public sealed override float __ndca563b8a6db1b6f245b54ba()
	{
		return ComputeScaleX();
	}

	[SpecialName]
	public sealed override float GetScaleY()
	{
		return ComputeScaleY();
	}

	/// <summary>
	/// Gives the center of the captured base frame, not of the current bounds.
	/// </summary>
	public PointF GetCenter2()
	{
		float x = (float)(GetOffsetX() + GetBaseWidth() / 2.0);
		float y = (float)(GetOffsetY() + GetBaseHeight() / 2.0);
		return new PointF(x, y);
	}
}
