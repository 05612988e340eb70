/*
 * Parses a length-prefixed text format in which each field is ASCII decimal digits, a colon, then
 * that many bytes, and groups sit between '(' and ')'. ReadDigest uses these readers in a fixed
 * order to build a SHA-1 digest from a salt and an iteration count. BaseRecordReader keeps formula
 * cells waiting in a table keyed by a subclass-defined key, and later cells that produce the same
 * key take their array flag and drawing from the stored entry.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Cells;

internal sealed class EntryReader
{
    private EntryReader()
    {
    }

    /// <summary>
    /// The caller passes in the first digit it has already read; further digits are read up to the
    /// colon, which is consumed. For example, "12:" gives 12.
    /// </summary>
    private static int ReadLength(Stream stream, int b)
    {
        if (b < 48 || b > 57)
        {
            throw new IOException("Invalid length prefix.");
        }

        int num = b - 48;
        while ((b = stream.ReadByte()) >= 0 && b != 58)
        {
            if (b < 48 || b > 57)
            {
                throw new IOException("Invalid length prefix.");
            }

            try
            {
                // Checked arithmetic turns an overflowing length into the same IOException as a
                // bad digit.
                num = checked(num * 10 + (b - 48));
            }
            catch (OverflowException)
            {
                throw new IOException("Invalid length prefix.");
            }
        }

        return num;
    }

    private static void EnsureAvailable(Stream stream, int num)
    {
        // This check only runs on seekable streams; other streams rely on the per-read end checks.
        if (stream.CanSeek && num > stream.Length - stream.Position)
        {
            throw new EndOfStreamException();
        }
    }

    internal static string ReadText(Stream stream, int len)
    {
        int num = ReadLength(stream, len);
        EnsureAvailable(stream, num);
        char[] array = new char[num];
        for (int i = 0; i != array.Length; i++)
        {
            int b = stream.ReadByte();
            if (b < 0)
            {
                throw new EndOfStreamException();
            }

            // Each byte maps to the char with the same code, 0 to 255.
            array[i] = Convert.ToChar(b);
        }

        return new string(array);
    }

    internal static byte[] ReadBytes(Stream stream, int len)
    {
        int num = ReadLength(stream, len);
        EnsureAvailable(stream, num);
        byte[] array = new byte[num];
        if (num != StreamUtil.ReadFully(stream, array))
        {
            throw new EndOfStreamException();
        }

        return array;
    }

    internal static PacketAlgorithm ReadDigest(Stream stream)
    {
        ExpectOpenParen(stream);
        // The first text field is read only to move past it.
        ReadText(stream, stream.ReadByte());
        byte[] salt = ReadBytes(stream, stream.ReadByte());
        long spinCount = long.Parse(ReadText(stream, stream.ReadByte()));
        // Bounding the count to int range makes the later (int) cast in SizedDigest lossless.
        if (spinCount < 0 || spinCount > int.MaxValue)
        {
            throw new IOException("Invalid iteration count.");
        }

        ExpectCloseParen(stream);
        return new SizedDigest(HashKind.Sha1, salt, spinCount);
    }

    internal static void ExpectOpenParen(Stream stream)
    {
        int num = stream.ReadByte();
        if (num < 0)
        {
            throw new EndOfStreamException();
        }

        if (num != 40)
        {
            // The message ends with the unexpected character.
            throw new IOException(StringTable.Get(-301791733) + Convert.ToChar(num));
        }
    }

    internal static void ExpectCloseParen(Stream stream)
    {
        int num = stream.ReadByte();
        if (num < 0)
        {
            throw new EndOfStreamException();
        }

        if (num != 41)
        {
            throw new IOException(StringTable.Get(-301791733) + Convert.ToChar(num));
        }
    }

    private sealed class SizedDigest : PacketAlgorithm
    {
        private readonly long spinCount;

        internal SizedDigest(HashKind hashType, byte[] salt, long spinCount)
            : base(hashType, salt, (int)spinCount)
        {
            this.spinCount = spinCount;
        }
    }
}

internal abstract class BaseRecordReader : CellReader
{
    protected readonly Hashtable PendingCells = new Hashtable();

    protected BaseRecordReader(WorksheetCollection c, LoadOptions e)
        : base(c, e)
    {
    }

    internal override void AttachCells(Cells c, LoadDataFilterOptions e)
    {
        base.AttachCells(c, e);
        // Emptying the table here keeps keys registered for earlier cells from matching cells in
        // the newly attached collection.
        PendingCells.Clear();
    }

    protected void Register(FormulaCell c)
    {
        // Hashtable.Add throws if a cell with the same key is already pending.
        PendingCells.Add(ReadRecordKey(c), c);
    }

    protected abstract object ReadRecordKey(FormulaCell c);

    protected abstract object ReadRecordKeyFromBytes(byte[] c);

    protected bool TryApplyPending(int c, FormulaCell e)
    {
        object key = ReadRecordKeyFromBytes(e.KeyBytes);
        object obj = PendingCells[key];
        if (obj == null)
        {
            return false;
        }

        ArrayFormulaTarget obj2 = (ArrayFormulaTarget)obj;
        CellArea val = obj2.GetArea();
        // The entry is removed only at the area's bottom-right cell. For an area covering rows 2–3
        // and columns 1–2, cells (2,1), (2,2) and (3,1) find it, and (3,2) removes it.
        if (e.Row == val.EndRow && e.Column == val.EndColumn)
        {
            PendingCells.Remove(key);
        }

        if (obj2.IsArrayFormula())
        {
            e.SetArrayFormula(true);
        }

        // The method returns true only when the drawing is replaced; otherwise it returns false
        // even if the array flag was set.
        if (CanReplaceDrawing)
        {
            ReplaceDrawing(c, obj2, e);
            return true;
        }

        return false;
    }
}
