using System;
using DraneZo;

internal sealed class RectangleUpdater : obz
{
	/// <summary>
	/// Only width and height are kept, in the inherited fields fyot and fyou; x and y are ignored.
	/// </summary>
	public override void SetBounds(double x, double y, double width, double height)
	{
		fyot = width;
		fyou = height;
	}
}

internal sealed class CharBuffer
{
	/// <summary>
	/// Capacity is fixed when the buffer is built and never grows, so writing past the end throws
	/// IndexOutOfRangeException.
	/// </summary>
	internal readonly char[] buffer;

	/// <summary>
	/// Counts the used prefix of buffer, which is the only part ToString emits.
	/// </summary>
	internal int length;

	public void Reset()
	{
		length = 0;
		// Zeroes every slot as well as the count, so reads through the indexer after Reset see
		// '\0' rather than old characters.
		Array.Clear(buffer, 0, buffer.Length);
	}

	public CharBuffer(int capacity)
	{
		buffer = new char[capacity];
	}

	internal void Append(char value)
	{
		buffer[length++] = value;
	}

	internal void DecrementLast()
	{
		// Lowers the code of the last appended character by one, so 'b' becomes 'a'; with length 0
		// this indexes -1 and throws.
		buffer[length - 1]--;
	}

	[System.Runtime.CompilerServices.IndexerName("hhcc")]
	public char this[int index]
	{
		get
		{
			return buffer[index];
		}
		set
		{
			buffer[index] = value;
			// A write extends length to cover the index: with length 2, setting [5] makes length
			// 6, and slots 2 to 4 keep whatever they held.
			length = Math.Max(length, index + 1);
		}

	}

	public override string ToString()
	{
		// Only the first length characters go between the two string-table pieces.
		string text = StringTable2.GetString2(2121120997) + new string(buffer, 0, length) + StringTable2.GetString2(2122303913);
		return text;
	}
}

internal sealed partial class HtmlSaveSettings : UnifiedSaveOptions
{
	public UnifiedSaveOptions.ConversionProgressEventHandler ConversionProgressHandler;

	public SaveOptions.BorderInfo Border;

	public HtmlSaveOptions.LettersPositioningMethods LettersPositioning;

	public int[] NumericValues;

	public ConversionMode Mode = ConversionMode.Flow;

	public LayoutMode Layout = LayoutMode.Fixed;

	private HtmlDocumentType documentType;

	private bool preserveLayout;

	public bool IncludeImages;

	public bool IncludeSpaces;

	private int spacing;

	public HtmlSaveSettings(HtmlDocumentType documentType, bool preserveLayout)
	{
		this.documentType = documentType;
		this.preserveLayout = preserveLayout;
	}

	public HtmlDocumentType GetDocumentType()
	{
		return documentType;
	}

	public void SetDocumentType(HtmlDocumentType value)
	{
		documentType = value;
	}

	public bool GetPreserveLayout()
	{
		return preserveLayout;
	}

	public void SetPreserveLayout(bool value)
	{
		preserveLayout = value;
	}

	public int GetSpacing()
	{
		return spacing;
	}

	public void SetSpacing(int value)
	{
		// Negative values are rejected before the field changes; zero is accepted.
		if (value < 0)
		{
			throw new ArgumentOutOfRangeException(StringTable2.GetString2(2121500021));
		}
		spacing = value;
	}
}

internal static class GrayscaleHelper
{
	internal static Color ToGrayscale(Color data)
	{
		return Color.FromGray(ToGrayscale(data.Data));
	}

	internal static double ToGrayscale(double[] data)
	{
		// Null or empty input gives 0.0, and one component is returned as is; otherwise the plain
		// mean is used, so {0.2, 0.4, 0.6} gives 0.4.
		if (data == null || data.Length == 0)
		{
			return 0.0;
		}
		if (data.Length == 1)
		{
			return data[0];
		}
		double num = 0.0;
		foreach (double num2 in data)
		{
			num += num2;
		}
		return num / (double)data.Length;
	}

	public static string ToGrayscale(string t)
	{
		// Only six-character input is treated as RRGGBB hex; other lengths come back unchanged,
		// and non-hex digits make Convert.ToInt32 throw FormatException.
		if (t.Length != 6)
		{
			return t;
		}
		int a = Convert.ToInt32(t.Substring(0, 2), 16);
		int b = Convert.ToInt32(t.Substring(2, 2), 16);
		int c = Convert.ToInt32(t.Substring(4, 2), 16);
		// Weighted luminance truncated to an int: "FF0000" gives 0.299 * 255 = 76.245, which
		// becomes 76.
		int num = (int)(0.299 * (double)a + 0.587 * (double)b + 0.114 * (double)c);
		if (num > 255)
		{
			num = 255;
		}
		return num.ToString(StringTable2.GetString2(2122072207));
	}
}

internal abstract class DecoratorBase : hre, IStyleObserver, ICloneable, IDisposable
{
	private hre inner;

	private MessageCallback messageCallback;

	/// <summary>
	/// Combines with a snapshot and stores it only if the field still holds that snapshot,
	/// otherwise retries, so concurrent subscribers are not lost.
	/// </summary>
	public void Subscribe(MessageCallback value)
	{
		MessageCallback current = messageCallback;
		MessageCallback previous;
		do
		{
			previous = current;
			MessageCallback combined = (MessageCallback)Delegate.Combine(previous, value);
			current = System.Threading.Interlocked.CompareExchange(ref messageCallback, combined, previous);
		}
		while ((object)current != (object)previous);
	}

	public void Unsubscribe(MessageCallback value)
	{
		MessageCallback current = messageCallback;
		MessageCallback previous;
		do
		{
			previous = current;
			// Removing a delegate that is not present leaves the list as it was.
			MessageCallback removed = (MessageCallback)Delegate.Remove(previous, value);
			current = System.Threading.Interlocked.CompareExchange(ref messageCallback, removed, previous);
		}
		while ((object)current != (object)previous);
	}

	public hre Next()
	{
		// The wrapped object is replaced by what it returns, then OnChanged runs; returning this
		// keeps callers holding the decorator.
		inner = inner.Next();
		OnChanged();
		return this;
	}

	public hre __n52feae9117fc4995067e244c()
	{
		// When the wrapped object cannot write, null is returned and inner is left untouched.
		if (!inner.CanWrite())
		{
			return null;
		}
		inner = inner.__n52feae9117fc4995067e244c();
		OnChanged();
		return this;
	}

	public hre NextElement()
	{
		// Neighbour lookups go straight to the wrapped object without replacing it or calling
		// OnChanged.
		return inner.NextElement();
	}

	public hre PreviousElement()
	{
		return inner.PreviousElement();
	}

	internal hre GetInner()
	{
		return inner;
	}

	public bool __n67032bcb7601469dcad3cc39()
	{
		if (inner != null)
		{
			return inner.__n67032bcb7601469dcad3cc39();
		}
		return false;
	}

	public bool CanWrite()
	{
		if (inner != null)
		{
			return inner.CanWrite();
		}
		return false;
	}

	/// <summary>
	/// Called after inner has been replaced.
	/// </summary>
	internal virtual void OnChanged()
	{
	}

	public abstract object Clone();

	public DecoratorBase(hre protocolProvider)
	{
		if (protocolProvider == null)
		{
			throw new ArgumentNullException(StringTable2.GetString2(2121648760));
		}
		inner = protocolProvider;
	}

	protected void RaiseChanged(string data)
	{
		// Reads the field once into a local so a concurrent Unsubscribe cannot clear it between
		// the check and the call.
		MessageCallback callback = messageCallback;
		if (callback != null)
		{
			callback(data);
		}
	}

	public void Dispose()
	{
		// Disposal is passed on to the wrapped object only.
		if (GetInner() != null)
		{
			GetInner().Dispose();
		}
	}
}
