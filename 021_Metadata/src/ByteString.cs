using System;
using System.IO;
using System.Globalization;
using System.Text;


/// <summary>
/// Equality, ordering and hashing use the decoded text, not the raw bytes. Two arrays that decode
/// to the same text are equal.
/// </summary>
internal sealed class ByteString : ComparableBase, IEquatable<ByteString>, IComparable<ByteString>
{
    private String cachedText;
    private Byte[] data;

    public ByteString(Byte[] array)
    {
        ArgumentGuard.ThrowIfNull(array, StringTable.GetTagName(-510266934));

        SetBytes(array);
	}

    /// <summary>
    /// Initializes a new instance of the <see cref="ByteString"/> class.
    /// </summary>
    /// <param name="key">The text to encode.</param>
    public ByteString(String key)
    {
        // A null string is treated as empty.
        SetBytes(Encodings.Default.GetBytes(key ?? String.Empty));
    }

    public static ByteString Empty()
    {
        return new ByteString(new Byte[0]);
    }

    public String GetText()
    {
        // Text is decoded once and cached. It is not refreshed if the array returned by ToBytes is
        // changed later.
        if (cachedText == null)
        {
            cachedText = Encodings.Default.GetString(ToBytes());
        }

        return cachedText;
    }

    public Byte[] ToBytes()
    {
        // Returns the stored array itself, not a copy.
        return data;
    }

    private void SetBytes(Byte[] array)
    {
        data = array;
    }

    public String DescribeLength()
    {
        var culture = CultureInfo.InvariantCulture;
        // This length is in characters of the decoded text, not bytes.
        return String.Format(culture, StringTable.GetTagName(-510289506), GetText().Length, StringTable.GetTagName(-510298941), GetText());
    }

    public void WriteTo(Stream stream)
    {
        // The prefix is the byte count, so it can differ from the character count in
        // DescribeLength.
        var lenStr = Encodings.Default.GetBytes(String.Format(StringTable.GetTagName(-510298933), ToBytes().Length));
        stream.Write(lenStr, 0, lenStr.Length);
        stream.Write(ToBytes(), 0, ToBytes().Length);
    }


    #region equality compare

    public override Boolean Equals(Object that)
    {
        return Equals(that as ByteString);
    }

    public override Int32 GetHashCode()
    {
        return GetText().GetHashCode();
    }

    public Boolean Equals(ByteString that)
    {
        return CompareTo(that) == 0;
    }

    public Int32 CompareTo(ByteString that)
    {
        return Compare(this, that);
    }

    public override String ToString()
    {
        return GetText();
    }

    #region operators

    public static Boolean operator ==(ByteString left, ByteString right)
    {
        return Compare(left, right) == 0;
    }

    public static Boolean operator >(ByteString left, ByteString right)
    {
        return Compare(left, right) > 0;
    }

    public static Boolean operator <(ByteString left, ByteString right)
    {
        return Compare(left, right) < 0;
    }

    public static Boolean operator >=(ByteString left, ByteString right)
    {
        return Compare(left, right) >= 0;
    }

    public static Boolean operator <=(ByteString left, ByteString right)
    {
        return Compare(left, right) <= 0;
    }

    public static Boolean operator !=(ByteString left, ByteString right)
    {
        return !(left == right);
    }

    #endregion

    private static Int32 Compare(ByteString left, ByteString right)
    {
        // Two nulls compare equal. Null sorts before any instance.
        if (ReferenceEquals(left, right))
            return 0;

        if (ReferenceEquals(right, null))
            return 1;

        if (ReferenceEquals(left, null))
            return -1;

        return String.Compare(left.GetText(), right.GetText(), StringComparison.Ordinal);
    }

    #endregion
}
