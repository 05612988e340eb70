/*
 * Collects page builder entries and fonts under name keys and writes them as a dictionary through
 * a ContentWriter3. Write registers itself, then emits an optional label flag, an index list of
 * the entries and a font section, then writes every entry after the trailer. The three AddEntry
 * overloads wrap a block or label together with its canvas. RegisterItem adds fonts, and SetLabel
 * appends one more index to the list.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class ItemCollection9 : IndexedItem6
{
    /// <summary>
    /// Both tables keep their items sorted by key, so entries and fonts are written in key order,
    /// not in insertion order.
    /// </summary>
    private readonly SortedList<string, PageBuilderBase> entries;

    private readonly SortedList<string, FontBase2> fonts;

    private bool hasLabel;

    private string labelIndex;

    internal ItemCollection9(GenerationContext generationContext)
        : base(generationContext)
    {
        entries = new NameTable9<PageBuilderBase>();
        fonts = new NameTable9<FontBase2>();
    }

    public override void Write(ContentWriter3 writer)
    {
        writer.AddEntry(this);
        writer.WriteDictionaryStart();
        if (hasLabel)
        {
            // The label flag, with value 2, is written only after SetLabel has been called.
            writer.WriteNamedInt(StringDecoder2.DecodeString(1580293863), 2);
        }
        writer.WriteNamedString(StringDecoder2.DecodeString(1580293879), BuildIndexList());
        WriteSection(writer, StringDecoder2.DecodeString(1580293765));
        writer.WriteDictionaryEnd();
        writer.WriteTrailer();
        foreach (PageBuilderBase value in entries.Values)
        {
            value.Write(writer);
        }
    }

    internal void WriteSection(PdfWriter2 writer, string name)
    {
        // With no fonts the section is left out entirely, including its name.
        if (fonts.Count == 0)
        {
            return;
        }
        writer.WriteRaw(name);
        writer.WriteDictionaryStart();
        writer.WriteRaw(StringDecoder2.DecodeString(1580293411));
        writer.WriteDictionaryStart();
        foreach (FontBase2 value in fonts.Values)
        {
            writer.WriteNamedString(string.Format(StringDecoder2.DecodeString(1580293588), value.GetName()), value.FormatIndex());
        }
        writer.WriteDictionaryEnd();
        writer.WriteDictionaryEnd();
    }

    public void AddEntry(TextBlock block, CanvasElement canvas)
    {
        AddEntry(new PdfReport(canvas, block));
    }

    public void AddEntry(TextLabel label, CanvasElement canvas)
    {
        AddEntry(new DrawingLayer(canvas, label));
    }

    public void AddEntry(MultiLineLabel label, CanvasElement canvas)
    {
        AddEntry(new PlotLegend(canvas, label));
    }

    public void SetLabel(BoxElement box)
    {
        hasLabel = true;
        labelIndex = box.FormatIndex();
    }

    private void AddEntry(PageBuilderBase entry)
    {
        // The canvas registers the entry before the duplicate check, so a duplicate key throws
        // ArgumentException after that registration has happened.
        entry.GetCanvas().RegisterChild(entry);
        if (entries.ContainsKey(entry.GetKey()))
        {
            throw new ArgumentException(StringDecoder2.DecodeString(1580293791));
        }
        entries.Add(entry.GetKey(), entry);
    }

    private string BuildIndexList()
    {
        // Each entry index is followed by a space, and the label index comes last, all between a
        // decoded opening and closing string.
        StringBuilder stringBuilder = new StringBuilder(StringDecoder2.DecodeString(1580293795));
        foreach (PageBuilderBase value in entries.Values)
        {
            stringBuilder.Append(value.FormatIndex());
            stringBuilder.Append(' ');
        }
        if (hasLabel)
        {
            stringBuilder.Append(labelIndex);
            stringBuilder.Append(' ');
        }
        stringBuilder.Append(StringDecoder2.DecodeString(1580293818));
        return stringBuilder.ToString();
    }

    internal FontBase2 RegisterItem(TextFont font)
    {
        FontBase2 result = context.GetCodeGen().CreateFont(font, true, GetContext().GetSettings().GetFontMode());
        // Assigning through the indexer replaces any font that has the same name, so unlike
        // entries, duplicates never throw.
        fonts[result.GetName()] = result;
        return result;
    }
}
