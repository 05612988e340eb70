/*
 * Provides the building blocks used elsewhere in the program. BitMatrix is a packed
 * one-bit-per-pixel raster with cursors, blending, cropping and BMP export. CharacterFilter2
 * matches characters by sorted code lists and Unicode ranges. ElementBase12 buffers written
 * characters into a pending text-area child and flushes it before the next child is added or when
 * the element finishes. Sprm packs an operand and three small fields into one integer.
 * TextLineWrapper wraps text greedily on spaces. The remaining types are small: an enum mapping, a
 * stack operation, a subtable builder, a singleton and a per-thread dictionary cache.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// Stores pixels most-significant-bit first, with each row padded to whole bytes. Pixel (x, y) is
/// bit 7 - x % 8 of byte rowOffsets[y] + x / 8.
/// </summary>
internal sealed class BitMatrix
{
    private byte[] data;
    private int stride;
    private int width;
    private int height;
    /// <summary>
    /// Precomputed start index of each row, so lookups avoid multiplying by stride.
    /// </summary>
    private int[] rowOffsets;

    internal BitMatrix(int width, int height)
    {
        this.width = width;
        this.height = height;
        // Addition binds tighter than the shift, so this is (width + 7) / 8 rounded down. For
        // example, width 10 gives stride 2, and width 16 also gives stride 2.
        stride = this.width + 7 >> 3;
        // Allocates one byte beyond the last row. Fill stops before this byte, so it stays zero.
        data = new byte[this.height * stride + 1];
        data[this.height * stride] = 0;
        int offset = 0;
        rowOffsets = new int[this.height];
        for (int row = 0; row < this.height; row++)
        {
            rowOffsets[row] = offset;
            offset += stride;
        }
    }

    private int And(byte target, int source)
    {
        return target & source;
    }

    private int Or(byte target, int source)
    {
        return target | source;
    }

    private int Xor(byte target, int source)
    {
        return target ^ source;
    }

    private int Replace(byte target, int source)
    {
        return source;
    }

    internal void Fill(byte value)
    {
        // The bound excludes the extra trailing byte, so only pixel bytes are written. Bits past
        // the width in each row's last byte are filled as well.
        for (int i = 0, last = data.Length - 1; i < last; i++)
        {
            data[i] = value;
        }
    }

    internal void SetAll()
    {
        Fill(255);
    }

    /// <summary>
    /// Copies a whole padded row, so the padding bits move with it. Both row indexes are unchecked.
    /// </summary>
    internal void CopyRow(int targetRow, int sourceRow)
    {
        Buffer.BlockCopy(data, rowOffsets[sourceRow], data, rowOffsets[targetRow], stride);
    }

    /// <summary>
    /// Returns an invalid default cursor when y is outside the rows or x is not below the width.
    /// NextBit then yields only zeros. A negative x is kept as Position, so that many leading zero
    /// bits are produced before the row's first pixel is read.
    /// </summary>
    internal BitMatrix.BitCursor CursorAt(int x, int y)
    {
        BitMatrix.BitCursor cursor = default(BitMatrix.BitCursor);
        if (y < height && y >= 0 && x < width)
        {
            if (x <= 0)
            {
                cursor.ByteIndex = rowOffsets[y];
                cursor.BitShift = 7;
            }
            else
            {
                cursor.ByteIndex = rowOffsets[y] + (x >> 3);
                cursor.BitShift = 7 - x % 8;
            }
            cursor.Position = x;
            cursor.IsValid = true;
        }
        return cursor;
    }

    internal int ReadBit(BitMatrix.BitCursor cursor)
    {
        return data[cursor.ByteIndex] >> cursor.BitShift & 1;
    }

    /// <summary>
    /// Bounds-checked read: any coordinate off the matrix reads as 0. Crop depends on this to pad
    /// out-of-range regions.
    /// </summary>
    internal int GetPixel(int x, int y)
    {
        if (x < 0 || y < 0 || x >= width || y >= height)
        {
            return 0;
        }
        return data[rowOffsets[y] + (x >> 3)] >> 7 - x % 8 & 1;
    }

    /// <summary>
    /// Same bit arithmetic as GetPixel, but with no bounds check. The caller must pass coordinates
    /// inside the matrix.
    /// </summary>
    internal int ReadRowBit(int x, int y)
    {
        return data[rowOffsets[y] + (x >> 3)] >> 7 - x % 8 & 1;
    }

    /// <summary>
    /// Reads bit number `bit` of a row that starts at byte `offset`. Overlay uses this with a
    /// source row offset and a source column.
    /// </summary>
    internal int ReadBitAtOffset(int offset, int bit)
    {
        return data[offset + (bit >> 3)] >> 7 - bit % 8 & 1;
    }

    private int RowOffset(int row)
    {
        return rowOffsets[row];
    }

    /// <summary>
    /// Coordinates are not checked. Setting uses OR with the bit mask, and clearing uses AND with
    /// its complement, so the other seven bits of the byte are left unchanged.
    /// </summary>
    internal void SetPixel(int x, int y, bool value)
    {
        int index = rowOffsets[y] + (x >> 3);
        int shift = 7 - x % 8;
        byte mask = (byte)(1 << shift);
        if (value)
        {
            data[index] |= mask;
            return;
        }
        data[index] &= (byte)~mask;
    }

    internal void SetPixel(int x, int y)
    {
        SetPixel(x, y, true);
    }

    internal void ClearPixel(int x, int y)
    {
        SetPixel(x, y, false);
    }

    /// <summary>
    /// Returns the bit under the cursor and advances it one pixel. While Position is negative it
    /// only counts up and returns 0. After a bit is read the shift walks 7 down to 0, then moves to
    /// the next byte. The cursor turns invalid once Position reaches the width, so later calls
    /// return 0.
    /// </summary>
    internal int NextBit(ref BitMatrix.BitCursor cursor)
    {
        int bit = 0;
        if (cursor.IsValid)
        {
            if (cursor.Position < 0)
            {
                cursor.Position++;
            }
            else
            {
                bit = ReadBit(cursor);
                if (cursor.BitShift == 0)
                {
                    cursor.ByteIndex++;
                    cursor.BitShift = 7;
                }
                else
                {
                    cursor.BitShift--;
                }
                cursor.Position++;
                if (cursor.Position == width)
                {
                    cursor.IsValid = false;
                }
            }
        }
        return bit;
    }

    internal byte[] GetBuffer()
    {
        return data;
    }

    internal int Width()
    {
        return width;
    }

    internal int Height()
    {
        return height;
    }

    /// <summary>
    /// Skips all work when the source placed at (x, y) cannot overlap this matrix. For example, a
    /// source 5 wide at x = -5 ends at column -1. Otherwise it picks the combining delegate that
    /// Overlay applies to target and source bits.
    /// </summary>
    internal void BlendWith(BitMatrix source, int x, int y, BitBlendMode mode)
    {
        if (x >= Width() || y >= Height() || x < -source.Width() || y < -source.Height())
        {
            return;
        }
        switch (mode)
        {
            case BitBlendMode.Or:
                Overlay(source, x, y, new BitMatrix.BitOperation(Or));
                return;
            case BitBlendMode.And:
                Overlay(source, x, y, new BitMatrix.BitOperation(And));
                return;
            case BitBlendMode.Xor:
                Overlay(source, x, y, new BitMatrix.BitOperation(Xor));
                return;
            case BitBlendMode.Xnor:
                // Bitwise complement of XOR. In the per-bit path only the low bit of the result is
                // used.
                Overlay(source, x, y, new BitMatrix.BitOperation((byte target, int bits) => ~(target ^ bits)));
                return;
            case BitBlendMode.Replace:
                Overlay(source, x, y, new BitMatrix.BitOperation(Replace));
                return;
            default:
                return;
        }
    }

    private byte ByteAt(int index)
    {
        return data[index];
    }

    /// <summary>
    /// Combines source into this matrix with its top-left at (x, y), clipping it to this matrix's
    /// bounds. When x is a multiple of 8, whole target bytes that fall fully inside the clipped
    /// span are combined a byte at a time. All other pixels are combined one bit at a time.
    /// </summary>
    internal void Overlay(BitMatrix source, int x, int y, BitMatrix.BitOperation operation)
    {
        // Source columns that would land left of column 0 are skipped. For example, x = -3 starts
        // at source column 3.
        int startColumn = x >= 0 ? 0 : Math.Abs(x);
        // Clips the right edge. For example, a 20-wide source at x = 10 on a 24-wide target stops
        // at source column 14.
        int endColumn = x + source.Width() < Width() ? source.Width() : Width() - x;
        bool aligned = (x & 7) == 0;
        for (int row = 0; row < source.Height(); row++)
        {
            int targetRow = y + row;
            if (targetRow < 0 || targetRow >= Height())
            {
                continue;
            }
            int targetOffset = rowOffsets[targetRow];
            int sourceOffset = source.RowOffset(row);
            // This is (endColumn + x) rounded down to a multiple of 8, in target coordinates. A
            // byte starting below it lies wholly inside the clipped span, so the fast path never
            // writes past endColumn.
            int alignedEnd = endColumn + x >> 3 << 3;
            for (int column = startColumn; column < endColumn; column++)
            {
                int targetX = x + column;
                int index = targetOffset + (targetX >> 3);
                int bit = targetX % 8;
                // Because x is aligned, targetX on a byte boundary means column is also a multiple
                // of 8. The source byte then lines up exactly with the target byte.
                if (aligned && bit == 0 && targetX < alignedEnd)
                {
                    data[index] = (byte)operation(data[index], source.ByteAt(sourceOffset + (column >> 3)));
                    // Together with the loop's own increment, this advances 8 columns past the
                    // byte just combined.
                    column += 7;
                }
                else
                {
                    int shift = 7 - bit;
                    byte current = (byte)(data[index] >> shift & 1);
                    int sourceBit = source.ReadBitAtOffset(sourceOffset, column);
                    byte mask = (byte)(1 << shift);
                    // Only the low bit of the operation's result decides whether the target bit is
                    // set or cleared.
                    if ((operation(current, sourceBit) & 1) != 0)
                    {
                        data[index] |= mask;
                    }
                    else
                    {
                        data[index] &= (byte)~mask;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes each set bit as a white pixel. Unset bits keep the new Bitmap's initial color. The
    /// file is saved in BMP format.
    /// </summary>
    internal void SaveBitmap(string path)
    {
        using (Bitmap bitmap = new Bitmap(Width(), Height()))
        {
            for (int x = 0; x < Width(); x++)
            {
                for (int y = 0; y < Height(); y++)
                {
                    if (GetPixel(x, y) != 0)
                    {
                        bitmap.SetPixel(x, y, Color.White);
                    }
                }
            }
            bitmap.Save(path, ImageFormat.Bmp);
        }
    }

    /// <summary>
    /// Builds a new matrix of the requested size from the region starting at (x, y). Because it
    /// reads through GetPixel, any part of the region outside this matrix comes out as zeros.
    /// </summary>
    internal BitMatrix Crop(int x, int y, int cropWidth, int cropHeight)
    {
        BitMatrix result = new BitMatrix(cropWidth, cropHeight);
        for (int row = 0; row < cropHeight; row++)
        {
            for (int column = 0; column < cropWidth; column++)
            {
                if (GetPixel(x + column, y + row) != 0)
                {
                    result.SetPixel(column, row);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Combines a target byte with a source value. The result is cast back to byte, or reduced to
    /// its low bit, by Overlay.
    /// </summary>
    internal delegate int BitOperation(byte target, int source);

    /// <summary>
    /// Position is the pixel column and may start negative. ByteIndex and BitShift locate the
    /// current bit in the shared buffer.
    /// </summary>
    internal struct BitCursor
    {
        public int ByteIndex;
        public int BitShift;
        public int Position;
        public bool IsValid;
    }
}

/// <summary>
/// Answers whether a character belongs to a primary or a secondary set. Each set is given by exact
/// codes and by Unicode ranges.
/// </summary>
internal sealed class CharacterFilter2
{
    private UnicodeRange[] primaryRanges;
    private UnicodeRange[] secondaryRanges;
    private int[] primaryCodes;
    private int[] secondaryCodes;
    private float tolerance;

    /// <summary>
    /// The code arrays are sorted in place so that BinarySearch works. Array.Sort reorders the
    /// caller's arrays too, since the fields hold the same references. A null code array skips the
    /// code check. The range arrays are iterated directly, so they must be non-null.
    /// </summary>
    internal CharacterFilter2(int[] primaryCodes, int[] secondaryCodes, UnicodeRange[] primaryRanges, UnicodeRange[] secondaryRanges, float tolerance)
    {
        this.primaryCodes = primaryCodes;
        this.secondaryCodes = secondaryCodes;
        this.primaryRanges = primaryRanges;
        this.secondaryRanges = secondaryRanges;
        this.tolerance = tolerance;
        if (primaryCodes != null)
        {
            Array.Sort<int>(this.primaryCodes);
        }
        if (secondaryCodes != null)
        {
            Array.Sort<int>(this.secondaryCodes);
        }
    }

    internal float Tolerance()
    {
        return tolerance;
    }

    /// <summary>
    /// Checks the code first, then the first character of the text against each range. Empty text
    /// matches only through the code list.
    /// </summary>
    internal bool MatchesPrimary(int code, string text)
    {
        if (primaryCodes != null && Array.BinarySearch<int>(primaryCodes, code) >= 0)
        {
            return true;
        }
        if (text.Length < 1)
        {
            return false;
        }
        char first = text[0];
        for (int i = 0; i < primaryRanges.Length; i++)
        {
            if (primaryRanges[i].IsInRange((int)first))
            {
                return true;
            }
        }
        return false;
    }

    internal bool MatchesPrimary(int code, char character)
    {
        if (primaryCodes != null && Array.BinarySearch<int>(primaryCodes, code) >= 0)
        {
            return true;
        }
        for (int i = 0; i < primaryRanges.Length; i++)
        {
            if (primaryRanges[i].IsInRange((int)character))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same order of tests as MatchesPrimary, but against the secondary codes and ranges.
    /// </summary>
    internal bool MatchesSecondary(int code, string text)
    {
        if (secondaryCodes != null && Array.BinarySearch<int>(secondaryCodes, code) >= 0)
        {
            return true;
        }
        if (text.Length < 1)
        {
            return false;
        }
        char first = text[0];
        for (int i = 0; i < secondaryRanges.Length; i++)
        {
            if (secondaryRanges[i].IsInRange((int)first))
            {
                return true;
            }
        }
        return false;
    }

    internal bool MatchesSecondary(int code, char character)
    {
        if (secondaryCodes != null && Array.BinarySearch<int>(secondaryCodes, code) >= 0)
        {
            return true;
        }
        for (int i = 0; i < secondaryRanges.Length; i++)
        {
            if (secondaryRanges[i].IsInRange((int)character))
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// Exposes its text as exactly one named sheet and reports no rules.
/// </summary>
internal sealed class TextNode7 : IStyleCatalog
{
    private string text;

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    public NameValuePair2[] GetSheets()
    {
        List<NameValuePair2> sheets = new List<NameValuePair2>();
        sheets.Add(new NameValuePair2(StringTable5.Lookup(-844728622), text));
        return sheets.ToArray();
    }

    public ChildNode2[] GetRules()
    {
        return new ChildNode2[0];
    }
}

/// <summary>
/// Characters written to this element are collected in one pending TextAreaElement. The pending
/// element becomes a real child when another child is added or when Finish runs. currentChild marks
/// the first child of an open run of text areas and type-10 nodes. That run is closed when a
/// different kind of child is linked.
/// </summary>
internal abstract class ElementBase12 : ElementBase4
{
    private TextAreaElement pendingBuilder;
    protected Context currentChild;
    internal TextAreaElement builderLink;

    internal TextAreaElement GetPendingBuilder()
    {
        return pendingBuilder;
    }

    /// <summary>
    /// The first write creates the pending builder and takes its range from that call. Its scope is
    /// set only when this element is not a fragment. Later writes are appended to the same builder,
    /// and their scope and range arguments are not used.
    /// </summary>
    internal override void WriteChars(char[] buffer, int index, int count, ChainedScope scope, IRange range)
    {
        if (pendingBuilder == null)
        {
            pendingBuilder = new TextAreaElement(this);
            pendingBuilder.SetRange(range);
            if (!IsFragment())
            {
                pendingBuilder.SetScope(scope);
            }
        }
        pendingBuilder.WriteChars(buffer, index, count, null, null);
    }

    internal override void Close()
    {
        base.Close();
        if (!IsFragment() || GetNodeType() == 44)
        {
            CloseChildren();
        }
    }

    protected static void LinkNode(ElementBase12 node, Context child)
    {
        NodeLinker linker = node.GetDocument().GetLinker();
        linker.Link(node, node.currentChild, child);
    }

    /// <summary>
    /// The field is cleared before AddChild is called. AddChild calls this method again, and the
    /// cleared field makes that nested call return at once. Type 3 attaches the builder to itself.
    /// Types 44, 80 and 7 add it without attaching. Any other type walks up the parents to the
    /// nearest node of type 3, 44, 80, 7 or 53.
    /// </summary>
    private void FlushPendingBuilder()
    {
        if (pendingBuilder == null)
        {
            return;
        }
        TextAreaElement builder = pendingBuilder;
        pendingBuilder = null;
        int nodeType = GetNodeType();
        if (nodeType == 3)
        {
            builder.AttachTo((Document4)(object)this);
            builderLink = builder;
        }
        else if (nodeType != 44 && nodeType != 80 && nodeType != 7)
        {
            Context ancestor = Parent;
            int ancestorType = ancestor.GetNodeType();
            // The walk assumes one of these types is always found higher up the parent chain.
            while (ancestorType != 3 && ancestorType != 44 && ancestorType != 80 && ancestorType != 7 && ancestorType != 53)
            {
                ancestor = ancestor.GetParent();
                ancestorType = ancestor.GetNodeType();
            }
            if (ancestorType == 3)
            {
                builder.AttachTo((Document4)(object)ancestor);
                ((ElementBase12)ancestor).builderLink = builder;
            }
            else if (ancestorType == 53)
            {
                builder.Detach();
            }
        }
        AddChild(builder);
    }

    /// <summary>
    /// Closes every child from the start of the open run onward, completing type-10 children first,
    /// then ends the run.
    /// </summary>
    private void CloseChildren()
    {
        if (currentChild != null)
        {
            Context.ChildEnumerator children = EnumerateFrom(currentChild);
            while (children.HasValue())
            {
                Context child = children.Next();
                if (child.GetNodeType() == 10)
                {
                    child.Complete();
                }
                child.Close();
            }
        }
        currentChild = null;
    }

    /// <summary>
    /// Any pending text is flushed first, so it keeps its place before the new child. In a
    /// non-fragment, a text area or type-10 child only starts a run when none is open. Any other
    /// child links the run through the document's linker and then closes it.
    /// </summary>
    internal override void AddChild(Context child)
    {
        FlushPendingBuilder();
        if (!IsFragment())
        {
            if (child is TextAreaElement || child.GetNodeType() == 10)
            {
                if (currentChild == null)
                {
                    currentChild = child;
                }
            }
            else
            {
                LinkNode(this, child);
                CloseChildren();
            }
        }
        base.AddChild(child);
    }

    /// <summary>
    /// When the run's first child is removed, element 1 of its Siblings array becomes the new
    /// start. A null array ends the run.
    /// </summary>
    public override void RemoveChild(Context child)
    {
        base.RemoveChild(child);
        if (child == currentChild)
        {
            currentChild = child.Siblings != null ? child.Siblings[1] : null;
        }
    }

    /// <summary>
    /// Flushes pending text and links with a null child, which ends the open run through the
    /// linker.
    /// </summary>
    public override void Finish()
    {
        FlushPendingBuilder();
        if (!IsFragment() || GetNodeType() == 44)
        {
            LinkNode(this, null);
        }
    }

    public override CharacterBase CreateCursor()
    {
        return new CharCursor(this);
    }
}

internal static class FontStyleExtensions
{
    /// <summary>
    /// Only single exact values map. Any other value falls to Regular. With System.Drawing's flags
    /// enum, a combination such as Bold | Italic also becomes Regular.
    /// </summary>
    internal static FontStyle ToFontStyle(this FontStyle2 style)
    {
        switch (style)
        {
            case FontStyle2.Bold:
                return FontStyle.Bold;
            case FontStyle2.Italic:
                return FontStyle.Italic;
            case FontStyle2.Underline:
                return FontStyle.Underline;
            case FontStyle2.Strikeout:
                return FontStyle.Strikeout;
            default:
                return FontStyle.Regular;
        }
    }

    internal static FontStyle2 ToStyleCode(this FontStyle style)
    {
        switch (style)
        {
            case FontStyle.Bold:
                return FontStyle2.Bold;
            case FontStyle.Italic:
                return FontStyle2.Italic;
            case FontStyle.Underline:
                return FontStyle2.Underline;
            case FontStyle.Strikeout:
                return FontStyle2.Strikeout;
            default:
                return FontStyle2.Regular;
        }
    }
}

/// <summary>
/// Pops a count n and then n + 1 values, and pushes those values back followed by a copy of the
/// deepest one. For example, with a, b, c below a count of 2, popped becomes [a, b, c, 2]. The
/// pushes are a, b, c, a.
/// </summary>
internal sealed class StackRotation : ValueValidator2
{
    public override void Accept(OperandStack stack)
    {
        int count = (int)stack.Pop();
        // Needs n + 1 values left after the count is popped. Otherwise it throws before anything
        // else is removed.
        if (stack.Count < count + 1)
        {
            throw new ArgumentException(StringTable5.Lookup(-844116904));
        }
        VariantValue[] popped = new VariantValue[count + 2];
        for (int i = count; i >= 0; i--)
        {
            popped[i] = stack.Pop();
        }
        popped[count + 1] = new VariantValue(count);
        // Reads back the count stored just above, so last equals n.
        int last = (int)popped[popped.Length - 1];
        VariantValue[] reordered = new VariantValue[last + 2];
        for (int i = 0; i <= last; i++)
        {
            reordered[i] = popped[i];
        }
        reordered[last + 1] = popped[0];
        foreach (VariantValue value in reordered)
        {
            stack.Push(value);
        }
    }
}

/// <summary>
/// Builds one GlyphSubtable per container item, keeping the same indexes. Every item must have kind
/// 2 and be a NameBase. The first item that fails either test throws InvalidOperationException,
/// leaving Subtables only partly filled.
/// </summary>
internal sealed class GlyphSubtableBuilder : SubtableBuilderBase
{
    private readonly IGlyphResolver glyphResolver;

    internal GlyphSubtableBuilder(MatchComparer comparer, ILookupSource source, IGlyphResolver resolver) : base(comparer, source)
    {
        glyphResolver = resolver;
    }

    protected override void CreateSubtables()
    {
        Subtables = new ItemBase[ItemContainer.GetItems().Count];
        for (int i = 0; i < ItemContainer.GetItems().Count; i++)
        {
            if (ItemContainer.GetItems()[i].GetKind() != 2)
            {
                throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844789653), ItemContainer.GetName(), ItemContainer.GetItems()[i].GetKind()));
            }
            NameBase name = ItemContainer.GetItems()[i] as NameBase;
            if (name == null)
            {
                throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844789689), ItemContainer.GetName()));
            }
            Subtables[i] = new GlyphSubtable(name, ItemContainer, Owner, glyphResolver);
        }
    }
}

internal sealed partial class Sprm : RecordBase
{
    /// <summary>
    /// These four fields are the decoded parts of one packed value: operand in bits 0–8, special
    /// flag in bit 9, kind in bits 10–12 and group in bits 13–15.
    /// </summary>
    private bool special;
    private short operand;
    private Sprm.SprmType kind;
    private Sprm.SprmGroup group;

    public Sprm(int value)
    {
        Decode(value);
    }

    internal bool IsSpecial()
    {
        return special;
    }

    internal void SetSpecial(bool value)
    {
        special = value;
    }

    internal short GetOperand()
    {
        return operand;
    }

    internal void SetOperand(short value)
    {
        operand = value;
    }

    internal Sprm.SprmType GetKind()
    {
        return kind;
    }

    internal void SetKind(Sprm.SprmType value)
    {
        kind = value;
    }

    internal Sprm.SprmGroup GetGroup()
    {
        return group;
    }

    internal void SetGroup(Sprm.SprmGroup value)
    {
        group = value;
    }

    public override string ToString()
    {
        return string.Format(StringTable5.Lookup(-844737900), (SprmCode)Encode());
    }

    protected override void Read(BinaryReader reader)
    {
        int value = BinaryHelper.ReadInt(reader);
        Decode(value);
    }

    protected override void Write(BinaryWriter writer)
    {
        // BinaryWriter.Write(int) writes four little-endian bytes.
        writer.Write(Encode());
    }

    /// <summary>
    /// Bits above 15 are ignored. For example, 10757 decodes to operand 5, special true, kind 2 and
    /// group 1.
    /// </summary>
    internal void Decode(int value)
    {
        SetOperand((short)(value & 511));
        SetSpecial((value & 512) == 512);
        SetKind((Sprm.SprmType)(value >> 10 & 7));
        SetGroup((Sprm.SprmGroup)(value >> 13 & 7));
    }

    /// <summary>
    /// The inverse of Decode. Group 1, kind 2, special set and operand 5 give 8192 | 2048 | 512 | 5
    /// = 10757. A negative operand would sign-extend into the higher fields.
    /// </summary>
    public int Encode()
    {
        int value = (int)GetGroup() << 13 | (int)GetKind() << 10;
        int specialBit = IsSpecial() ? 512 : 0;
        return value | specialBit | GetOperand();
    }

    internal static BlockItem Create(SprmCode code, byte[] operand)
    {
        BlockItem item = new BlockItem();
        item.SetSprm(new Sprm((int)code));
        item.SetData(operand);
        return item;
    }

    /// <summary>
    /// Clamps values only for the listed codes. Every other code passes through unchanged. For
    /// example, sprmCHps turns 1 into 2 and 5000 into 3276. All limits fit in a short, so the short
    /// overload's cast back cannot wrap.
    /// </summary>
    private static int ClampOperand(SprmCode code, int value)
    {
        switch (code)
        {
            case SprmCode.sprmCHps:
                if (value < 2)
                {
                    value = 2;
                }
                else if (value > 3276)
                {
                    value = 3276;
                }
                break;
            case SprmCode.sprmPDxaAbs:
            case SprmCode.sprmPDyaAbs:
                if (value < -31679)
                {
                    value = -31679;
                }
                else if (value > 31681)
                {
                    value = 31681;
                }
                break;
            case SprmCode.sprmPDyaBefore:
            case SprmCode.sprmPDyaAfter:
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 31680)
                {
                    value = 31680;
                }
                break;
        }
        return value;
    }

    internal static BlockItem Create(SprmCode code, short operand)
    {
        operand = (short)ClampOperand(code, operand);
        BlockItem item = new BlockItem();
        item.SetSprm(new Sprm((int)code));
        item.SetData(BinaryHelper.GetBytes(operand));
        return item;
    }

    /// <summary>
    /// The 4-byte operand is produced by BitConverter, so its byte order follows the machine.
    /// </summary>
    internal static BlockItem Create(SprmCode code, int operand)
    {
        operand = ClampOperand(code, operand);
        BlockItem item = new BlockItem();
        item.SetSprm(new Sprm((int)code));
        item.SetData(BitConverter.GetBytes(operand));
        return item;
    }
}

/// <summary>
/// LayoutText splits on single spaces and fills lines greedily. Truncate pads a measured run at its
/// spaces until it reaches a width limit.
/// </summary>
internal sealed class TextLineWrapper : TextMeasurer6
{
    public override TextRun3[] LayoutText(string text, float width, ColorValue6 color, StyledFont font)
    {
        List<TextRun3> lines = new List<TextRun3>();
        string[] words = text.Split(new char[] { ' ' });
        int index = 0;
        while (index < words.Length)
        {
            string line = string.Empty;
            int count = 0;
            // Adds the next word while the line plus that word measures narrower than the width. A
            // separator is appended after each word, and Trim removes trailing whitespace later.
            while (index + count < words.Length && MeasureText(line + words[index + count], font).Width < width)
            {
                line = line + words[index + count] + StringTable5.Lookup(-844756260);
                count++;
            }
            // A word wider than the limit gets a line to itself, so index always advances and the
            // loop ends.
            if (count == 0)
            {
                line = words[index];
                count = 1;
            }
            lines.Add(new TextRun3(color, font, line.Trim(), this));
            index += count;
        }
        return lines.ToArray();
    }

    public override string Truncate(TextRun3 run, float width)
    {
        SizeF size = run.MeasuredSize();
        // Average character width over the whole run. Stopping half a character short of the width
        // keeps the padded text from overshooting.
        float charWidth = size.Width / run.GetText().Length;
        float limit = width - charWidth / 2f;
        string result = run.GetText();
        int start = 0;
        while (MeasureText(result, run.GetFontInfo()).Width < limit)
        {
            // Each pass inserts the looked-up string at the next space found from start, then
            // resumes searching two characters later. It stops when no space remains or when the
            // measured width reaches the limit.
            int space = result.IndexOf(' ', start);
            if (space == -1 || space >= result.Length)
            {
                break;
            }
            result = result.Insert(space, StringTable5.Lookup(-844756260));
            start = space + 2;
            if (start >= result.Length)
            {
                break;
            }
        }
        return result;
    }
}

internal sealed class SprmRegistry : SingletonBase<SprmDescriptor>
{
    /// <summary>
    /// Created once when the type is initialised and shared by every caller.
    /// </summary>
    private static readonly SprmRegistry instance = new SprmRegistry();

    internal static SprmRegistry GetInstance()
    {
        return instance;
    }
}

internal sealed class ThreadStaticCache<T0, T1> : Registry7<T0, T1>
{
    /// <summary>
    /// Each thread gets its own dictionary, and each T0/T1 pairing has its own field. A
    /// ThreadStatic initializer would run on only one thread, so the dictionary is created lazily
    /// in Storage instead.
    /// </summary>
    [ThreadStatic]
    private static Dictionary<T0, T1> storage;

    protected override Dictionary<T0, T1> Storage()
    {
        if (storage == null)
        {
            storage = new Dictionary<T0, T1>();
        }
        return storage;
    }
}
