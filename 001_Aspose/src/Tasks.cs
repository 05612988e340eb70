/*
 * Two independent helpers. SeriesSheetBuilder copies chart data into the first worksheet of a
 * workbook and returns new ChartSeriesSource objects whose literals, and formulas when enabled,
 * point at those cells. ResolveReference picks the layout by kind, and WriteReferenceExtension
 * writes the literals out as seriesDataItem and dataItem XML elements. BufferedBlockStream gathers
 * input in a one-block buffer and passes each full block to a block cipher, so callers may supply
 * data in any length. ApplyKey sets up the cipher, the Transform methods stream data through, and
 * FlushBuffered, FinalizeOutput or TransformAll end a message and reset the buffer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Aspose.Cells;

internal sealed class SeriesSheetBuilder : ChartWriter3
{
    /// <summary>
    /// Each entry pairs an original source at index 0 with its resolved copy at index 1;
    /// FindCachedSource matches on element 0 and returns element 1.
    /// </summary>
    private List<ChartSeriesSource[]> cachedSources;

    /// <summary>
    /// Set from the chart in BuildCategorySource and passed to every later GetValues call, so it
    /// stays false until a category source has been built.
    /// </summary>
    private bool chartSetting;

    private Workbook workbook;

    private Cells cells;

    private int startRow;

    private int nextColumn;

    private bool writeReferences;

    private ChartSeriesSource categorySource;

    /// <summary>
    /// A flat list of values when there is one category column, otherwise one inner ArrayList per
    /// level.
    /// </summary>
    private ArrayList categoryValues;

    private int categoryColumnCount = 1;

    internal SeriesSheetBuilder(Workbook workbook, ChartExportContext context, bool writeReferences)
        : base(context)
    {
        this.workbook = workbook;
        // Copies the Date1904 setting from the source workbook so serial date numbers written to
        // cells map to the same dates.
        this.workbook.Settings.Date1904 = context.Context.pqg.Settings.Date1904;
        cells = this.workbook.Worksheets[0].Cells;
        cachedSources = new List<ChartSeriesSource[]>();
        // Row 0 receives kind 0 sources; category and kind 2 data start at row 1.
        startRow = 1;
        nextColumn = 1;
        this.writeReferences = writeReferences;
    }

    internal override string FormatReference(ChartSeriesSource source)
    {
        return source.GetFormulaTextDefault();
    }

    /// <summary>
    /// The cache is checked first, so a source seen before resolves to its earlier copy without
    /// writing another column. Kinds 0 and 2 each use the current column and then advance it, kind
    /// 1 shares one category block, and any other kind returns null on a cache miss.
    /// </summary>
    internal override ChartSeriesSource ResolveReference(ChartSeriesSource source, int kind, int index)
    {
        ChartSeriesSource result = ((source != null) ? FindCachedSource(source) : null);
        if (result != null)
        {
            return result;
        }
        switch (kind)
        {
            case 0:
                // The first kind 0 request restarts the column counter just past the category
                // columns; for example, categoryColumnCount 2 puts it in column 2.
                if (index == 0)
                {
                    nextColumn = categoryColumnCount;
                }
                result = CopySeriesToSheet(source, 0, nextColumn, true);
                nextColumn++;
                break;
            case 1:
                // The category block is built at most once; when BuildCategorySource returns null,
                // categorySource stays null and the next kind 1 call tries again.
                if (categorySource == null)
                {
                    categorySource = (result = BuildCategorySource(bepr));
                }
                result = categorySource;
                break;
            case 2:
                result = CopySeriesToSheet(source, startRow, nextColumn, false);
                nextColumn++;
                break;
        }
        return result;
    }

    internal override void WriteReferenceExtension(XmlStreamWriter writer, ChartSeriesSource source, string type)
    {
        bool isDate = type == "date";
        // A date-typed category with several levels writes one seriesDataItem per level, going
        // from the last level to the first, instead of the single item below.
        if (type == "date" && categoryColumnCount > 1 && categoryValues != null)
        {
            for (int level = categoryValues.Count - 1; level >= 0; level--)
            {
                ArrayList levelValues = categoryValues[level] as ArrayList;
                writer.WriteSimpleElement("seriesDataItem");
                writer.WriteEscapedAttribute("seriesDataItemCount", NumberFormatter.aped(levelValues.Count));
                for (int i = 0; i < levelValues.Count; i++)
                {
                    Aspose.Cells.Charts.ChartDataValue chartDataValue = levelValues[i] as Aspose.Cells.Charts.ChartDataValue;
                    // Entries that are not ChartDataValue are skipped, but itemIndex still uses
                    // the list position, so the written indices can have gaps.
                    if (chartDataValue != null)
                    {
                        writer.WriteStartElement("dataItem", null);
                        writer.WriteEscapedAttribute("itemIndex", EnumStringConverter.adba(i));
                        writer.WriteText(chartDataValue.StringValue);
                        writer.WriteFullEndElement();
                    }
                }
                writer.WriteFullEndElement();
            }
            return;
        }
        writer.WriteSimpleElement("seriesDataItem");
        writer.WriteEscapedAttribute("seriesDataItemCount", NumberFormatter.aped(source.GetLiterals().Count));
        if (!isDate)
        {
            // Non-date sources carry a Title, which falls back to Series1 when the name is null or
            // empty.
            writer.WriteEscapedAttribute("Title", string.IsNullOrEmpty(source.GetSeriesName()) ? "Series1" : source.GetSeriesName());
        }
        int itemIndex = -1;
        foreach (object item in source.GetLiterals())
        {
            itemIndex++;
            writer.WriteSimpleElement("dataItem");
            string text = null;
            // Boxed doubles are formatted through NumberFormatter; every other literal is written
            // with its ToString text.
            if (item is double)
            {
                text = NumberFormatter.apeg((double)item);
            }
            else
            {
                text = item.ToString();
            }
            writer.WriteEscapedAttribute("itemIndex", NumberFormatter.aped(itemIndex));
            writer.WriteText(text);
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the category values from the first series into columns 0 to columnCount-1, starting
    /// at row 1, and returns a source whose formula covers that block. It returns null when the
    /// chart has no series, is bubble or scatter, or the first series yields no usable source. It
    /// also sets chartSetting, categoryValues, nextColumn and categoryColumnCount, which later
    /// copies and the XML output rely on.
    /// </summary>
    private ChartSeriesSource BuildCategorySource(ChartExportContext context)
    {
        Aspose.Cells.Charts.Chart chart = context.Chart;
        chartSetting = chart.cbvz();
        if (chart.NSeries.Count == 0 || ChartTypeHelper.IsBubbleOrScatter(chart.Type))
        {
            return null;
        }
        ChartSeriesSource firstSource = chart.NSeries[0].ccna();
        if (!(firstSource != null) || firstSource.IsEmpty())
        {
            return null;
        }
        int columnCount = 1;
        bool extraFlag = false;
        // columnCount comes back as the number of category levels; when it is above 1, values
        // holds one list per level.
        ArrayList values = firstSource.GetChartDataValues(firstSource.IsVerticalRange(), chartSetting, chart.PlotVisibleCellsOnly, ref columnCount, ref extraFlag);
        categoryValues = values;
        nextColumn = columnCount;
        categoryColumnCount = columnCount;
        int rowCount = values.Count;
        ArrayList levels = values;
        if (columnCount > 1)
        {
            rowCount = ((ArrayList)values[0]).Count;
        }
        else
        {
            // A single level is wrapped in a list so the loop below treats both shapes the same
            // way.
            levels = new ArrayList();
            levels.Add(values);
        }
        // Example: startRow 1, 4 rows and 2 levels give an area covering rows 1 to 4 and columns 0
        // to 1.
        CellArea cellArea = CellArea.CreateCellArea(startRow, 0, startRow + rowCount - 1, columnCount - 1);
        ChartSeriesSource result = new ChartSeriesSource(bepr.Chart, "!" + cellArea.cblo(), null);
        result.SetSeriesName(firstSource.GetSeriesName());
        result.SetLiterals(new ArrayList());
        int column = 0;
        foreach (ArrayList level in levels)
        {
            // Rows start at the literal 1, which matches startRow's initial value.
            int row = 1;
            int index = 0;
            foreach (Aspose.Cells.Charts.ChartDataValue dataValue in level)
            {
                Cell cell = cells[row, column];
                cell.PutValue(dataValue.cbyo);
                // A date format string becomes a custom style; otherwise a nonzero cbyp is applied
                // as a built-in number format.
                if (StringHelper.bfha("date", dataValue.cbyq))
                {
                    Style style = cell.GetStyle();
                    style.Custom = dataValue.cbyq;
                    cell.cbjy(style);
                }
                else if (dataValue.cbyp != 0)
                {
                    Style style2 = cell.GetStyle();
                    style2.Number = dataValue.cbyp;
                    cell.cbjy(style2);
                }
                // Level 0 supplies each base literal, and every later level prefixes its text plus
                // an underscore. Level values A and then X therefore give X_A. A later level must
                // not be longer than level 0, because it indexes into level 0's literals.
                if (column == 0)
                {
                    result.GetLiterals().Add(dataValue.cbyo);
                }
                else
                {
                    result.GetLiterals()[index] = dataValue.StringValue + "_" + result.GetLiterals()[index];
                }
                row++;
                index++;
            }
            column++;
        }
        return result;
    }

    /// <summary>
    /// Writes one series down a single column from firstRow and returns a source whose literals
    /// mirror the cells: display text when asText is set, raw values otherwise. The formula is set
    /// only when writeReferences is true, and a null source gives null.
    /// </summary>
    private ChartSeriesSource CopySeriesToSheet(ChartSeriesSource source, int firstRow, int column, bool asText)
    {
        if (source == null)
        {
            return null;
        }
        bool valueFlag = false;
        ArrayList values = source.GetValues(source.IsVerticalRange(), chartSetting, ref valueFlag, false);
        CellArea cellArea = CellArea.CreateCellArea(firstRow, column, firstRow + values.Count - 1, column);
        ChartSeriesSource result = new ChartSeriesSource(bepr.Chart, writeReferences ? ("!" + cellArea.cblo()) : null, null);
        result.SetSeriesName(source.GetSeriesName());
        result.SetLiterals(new ArrayList());
        int row = firstRow;
        foreach (Aspose.Cells.Charts.ChartDataValue item in values)
        {
            Cell cell = cells[row, column];
            // A null value leaves the cell unwritten but still takes a row and a literal, keeping
            // positions aligned with the source series.
            if (item.cbyy != CellValueType.IsNull)
            {
                cell.PutValue(item.cbyo);
            }
            if (StringHelper.bfha("date", item.cbyq))
            {
                Style style = cell.GetStyle();
                style.Custom = item.cbyq;
                cell.cbjy(style);
            }
            else if (item.cbyp != 0)
            {
                Style style2 = cell.GetStyle();
                style2.Number = item.cbyp;
                cell.cbjy(style2);
            }
            // StringValue is read after styling, so text literals reflect the number format just
            // applied.
            result.GetLiterals().Add(asText ? cell.StringValue : item.cbyo);
            row++;
        }
        return result;
    }

    /// <summary>
    /// A pair matches when it holds the same token array or an equal-length array with equal
    /// elements. The search stops with null at an entry whose tokens are null, or at an
    /// equal-length entry that differs; entries with a different length are skipped.
    /// </summary>
    private ChartSeriesSource FindCachedSource(ChartSeriesSource source)
    {
        if (source.FormulaTokens == null)
        {
            return null;
        }
        for (int i = 0; i < cachedSources.Count; i++)
        {
            ChartSeriesSource[] pair = cachedSources[i];
            if (pair[0].FormulaTokens == null)
            {
                return null;
            }
            if (pair[0].FormulaTokens == source.FormulaTokens)
            {
                return pair[1];
            }
            if (pair[0].FormulaTokens.Length == source.FormulaTokens.Length)
            {
                for (int j = 0; j < pair[0].FormulaTokens.Length; j++)
                {
                    if (pair[0].FormulaTokens[j] != source.FormulaTokens[j])
                    {
                        return null;
                    }
                }
                return pair[1];
            }
        }
        return null;
    }
}
/// <summary>
/// Returns output only in whole cipher blocks; a partial block stays buffered until FlushBuffered
/// processes it.
/// </summary>
internal class BufferedBlockStream : PositionMath
{
    /// <summary>
    /// Holds the pending partial block. bufferOffset counts its filled bytes and is below
    /// buffer.Length between calls.
    /// </summary>
    internal byte[] buffer;

    internal int bufferOffset;

    internal bool isEncrypting;

    internal ICipherState cipher;

    protected BufferedBlockStream()
    {
    }

    public BufferedBlockStream(BlockCipher2 cipher)
        : this(StreamWrapper5.Wrap(cipher))
    {
    }

    public BufferedBlockStream(ICipherState cipher)
    {
        if (cipher == null)
        {
            throw new ArgumentNullException("cipher");
        }
        // The block size fixes the buffer length, and a size below 1 is rejected.
        int blockSize = cipher.Count();
        if (blockSize < 1)
        {
            throw new ArgumentException("must be at least 1 byte", "cipher");
        }
        // Init, ProcessBlock and AlgorithmName are reached by casting this field to BlockCipher2,
        // so the object passed in must implement that type as well.
        this.cipher = cipher;
        buffer = new byte[blockSize];
        bufferOffset = 0;
    }

    [SpecialName]
    public override string Identifier()
    {
        return ((BlockCipher2)cipher).AlgorithmName();
    }

    public override void ApplyKey(bool forEncryption, CipherParameters parameters)
    {
        // The buffer is cleared before the cipher is initialised, so bytes left from an earlier
        // message are never processed under the new parameters.
        isEncrypting = forEncryption;
        parameters = KeyConverter2.akhe(parameters);
        ResetBuffer();
        ((BlockCipher2)cipher).Init(forEncryption, parameters);
    }

    public override int GetSourceLength()
    {
        return cipher.Count();
    }

    /// <summary>
    /// The count of buffered plus new bytes; for example, 3 buffered and 10 new give 13.
    /// </summary>
    public override int GetOffsetPosition(int length)
    {
        return bufferOffset + length;
    }

    public override int GetRemainingCapacity(int length)
    {
        return bpwk(bufferOffset + length, buffer.Length);
    }

    public override byte[] FinishWithByte(byte input)
    {
        int outputSize = GetRemainingCapacity(1);
        // The result is trimmed to the bytes actually written.
        byte[] output = ((outputSize <= 0) ? null : new byte[outputSize]);
        int written = WriteBufferedByte(input, output, 0);
        if (outputSize > 0 && written < outputSize)
        {
            return ArrayCopier.acro(output, written);
        }
        return output;
    }

    public override int WriteBufferedByte(byte input, byte[] output, int outOff)
    {
        // The byte is stored first. Only when it completes a block is that block processed into
        // output and the offset rewound; with an 8-byte block and offset 7, this byte triggers an
        // 8-byte write.
        buffer[bufferOffset++] = input;
        if (bufferOffset == buffer.Length)
        {
            ArgumentChecks.bmuy(output, outOff, buffer.Length, "output buffer too short");
            bufferOffset = 0;
            return ((BlockCipher2)cipher).ProcessBlock(buffer, 0, output, outOff);
        }
        return 0;
    }

    public override byte[] TransformArray(byte[] input, int inOff, int length)
    {
        if (input == null)
        {
            throw new ArgumentNullException("input");
        }
        // A length below 1 returns null and leaves the buffer untouched.
        if (length < 1)
        {
            return null;
        }
        int outputSize = GetRemainingCapacity(length);
        byte[] output = ((outputSize <= 0) ? null : new byte[outputSize]);
        int written = TransformBlocks(input, inOff, length, output, 0);
        if (outputSize > 0 && written < outputSize)
        {
            return ArrayCopier.acro(output, written);
        }
        return output;
    }

    /// <summary>
    /// Tops up the buffer and processes it, then processes whole blocks directly from input, then
    /// buffers the tail. Example: with a 16-byte block, 5 bytes buffered and 40 bytes of input, 11
    /// bytes complete the buffer and 16 more go straight through. The last 13 stay buffered, and 32
    /// bytes are written.
    /// </summary>
    public override int TransformBlocks(byte[] input, int inOff, int length, byte[] output, int outOff)
    {
        if (length < 1)
        {
            if (length < 0)
            {
                throw new ArgumentException("can't have a negative input length!");
            }
            return 0;
        }
        int written = 0;
        int blockSize = buffer.Length;
        int gapLength = blockSize - bufferOffset;
        if (length >= gapLength)
        {
            int outputSize = GetRemainingCapacity(length);
            ArgumentChecks.bmuy(output, outOff, outputSize, "output buffer too short");
            Array.Copy(input, inOff, buffer, bufferOffset, gapLength);
            inOff += gapLength;
            length -= gapLength;
            // When output is the same array as input and ArrayCopier.acro returns true for the two
            // regions, the unread input is first copied to a new array, so writing output blocks
            // cannot change bytes still to be read.
            if (output == input && ArrayCopier.acro(outOff, blockSize, inOff, length))
            {
                input = new byte[length];
                Array.Copy(output, inOff, input, 0, length);
                inOff = 0;
            }
            written = ((BlockCipher2)cipher).ProcessBlock(buffer, 0, output, outOff);
            bufferOffset = 0;
            while (length >= blockSize)
            {
                written += ((BlockCipher2)cipher).ProcessBlock(input, inOff, output, outOff + written);
                inOff += blockSize;
                length -= blockSize;
            }
        }
        // The remainder, always shorter than a block, is kept for the next call; on the short path
        // nothing is processed and 0 is returned.
        Array.Copy(input, inOff, buffer, bufferOffset, length);
        bufferOffset += length;
        return written;
    }

    public override byte[] FinalizeOutput()
    {
        int outputSize = GetOffsetPosition(0);
        // Even with an empty buffer, the buffer and cipher state are reset before returning an
        // empty array.
        if (outputSize < 1)
        {
            ResetBuffer();
            return Array.Empty<byte>();
        }
        byte[] output = new byte[outputSize];
        int written = FlushBuffered(output, 0);
        if (written < outputSize)
        {
            return ArrayCopier.acro(output, written);
        }
        return output;
    }

    /// <summary>
    /// Transforms the input and then flushes, so the result includes the final partial block.
    /// </summary>
    public override byte[] TransformAll(byte[] input, int inOff, int length)
    {
        if (input == null)
        {
            throw new ArgumentNullException("input");
        }
        int outputSize = GetOffsetPosition(length);
        if (outputSize < 1)
        {
            ResetBuffer();
            return Array.Empty<byte>();
        }
        byte[] output = new byte[outputSize];
        int written = ((length > 0) ? TransformBlocks(input, inOff, length, output, 0) : 0);
        written += FlushBuffered(output, written);
        if (written < outputSize)
        {
            return ArrayCopier.acro(output, written);
        }
        return output;
    }

    /// <summary>
    /// The partial block is processed in place as a whole block, and only its first bufferOffset
    /// bytes are copied out. The finally clause resets the buffer even when a check throws.
    /// </summary>
    public override int FlushBuffered(byte[] output, int outOff)
    {
        try
        {
            if (bufferOffset != 0)
            {
                ArgumentChecks.bmux(!cipher.IsOpen(), "not enough data to complete block");
                ArgumentChecks.bmuy(output, outOff, bufferOffset, "output buffer too short");
                ((BlockCipher2)cipher).ProcessBlock(buffer, 0, buffer, 0);
                Array.Copy(buffer, 0, output, outOff, bufferOffset);
            }
            return bufferOffset;
        }
        finally
        {
            ResetBuffer();
        }
    }

    /// <summary>
    /// Zeroes the buffer, rewinds the offset and flushes the cipher state. Runs on every key
    /// change, every flush and every empty finalisation.
    /// </summary>
    public override void ResetBuffer()
    {
        Array.Clear(buffer, 0, buffer.Length);
        bufferOffset = 0;
        cipher.Flush();
    }
}
