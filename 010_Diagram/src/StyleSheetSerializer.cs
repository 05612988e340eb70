/*
 * Turns a StyleSheetCollection into an ordered list of binary records and writes them through a
 * RecordWriter2. BuildRecords emits a header, then for each sheet a sheet record, a 104 list
 * holding one record per non-default section, and 105, 106 and 107 lists for non-empty char, para
 * and tab collections. A string-reference record takes id 5 or goes last. BuildRecordsFromSource
 * instead follows the segment order of sourceNode, reading each section from the matching sheet.
 * The counts declared in header and list records come from CountChildren, CountSections and
 * HasStringRefs, which have to agree with the conditions used when the records are added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Aspose.Diagram;

internal sealed class StyleSheetSerializer
{
    #region Fields

    private StyleSheetCollection styleSheets;
    private FormulaParser formulaParser;
    private RecordWriter2 writer;
    /// <summary>
    /// Read only by BuildRecordsFromSource, which returns an empty list when it is null.
    /// </summary>
    internal RecordNode sourceNode;

    #endregion

    #region Constructors

    public StyleSheetSerializer(StyleSheetCollection input_stylesheets, RecordWriter2 output_stream, FormulaParser formula_parser)
    {
        this.styleSheets = input_stylesheets;
        this.writer = output_stream;
        this.formulaParser = formula_parser;
    }

    /// <summary>
    /// Builds the whole list first, then passes each non-null chunk's acls(), 0 and aclr() to
    /// writer.yun. writer.yup is called once, after the last record.
    /// </summary>
    internal void WriteRecords()
    {
        List<BinaryChunk2> list = this.BuildRecords();
        foreach (BinaryChunk2 list_entry in list)
        {
            if (list_entry != null)
            {
                this.writer.yun(list_entry.acls(), 0, list_entry.aclr());
            }
        }
        this.writer.yup();
    }

    /// <summary>
    /// Mirrors sourceNode's segments one for one, taking counts and ids from each segment header
    /// (vbd, vba) instead of recomputing them. str_ctr starts at -1 and moves to the next sheet at
    /// each StyleSheet segment, so a StyleSheet segment has to precede any section segment that
    /// reads it.
    /// </summary>
    private List<BinaryChunk2> BuildRecordsFromSource()
    {
        int str_ctr = -1;
        List<BinaryChunk2> list = new List<BinaryChunk2>();

        if (this.sourceNode != null)
        {
            int str_ref_ctr = -1;
            int char_ctr = -1;
            int para_ctr = -1;
            int tab_ctr = -1;

            // Each list segment resets its own counter so the records after it number from 0
            // within that list.
            foreach (BlockSegment il in this.sourceNode.GetAttributes())
            {
                if (il.GetChunkObject() == VisioSectionType.StyleSheets)
                {
                    list.Add(this.CreateStyleSheetsHeader(il.GetHeader().vbd()));
                }
                else if (il.GetChunkObject() == VisioSectionType.StyleSheet)
                {
                    str_ctr++;
                    list.Add(this.CreateStyleSheetRecord(this.styleSheets[str_ctr], il.GetHeader().vba(), il.GetHeader().vbd()));
                }
                else if (il.GetChunkObject() == VisioSectionType.VersionFour)
                {
                    // 104
                    str_ref_ctr = -1; // Reset to -1.
                    list.Add(DiagramRecordBuilder.CreateVertexListRecord(104, il.GetHeader().vba(), 2, il.GetHeader().vbd()));
                }
                else if (il.GetChunkObject() == VisioSectionType.StyleProp)
                {
                    str_ref_ctr++;
                    list.Add(DiagramRecordBuilder.BuildStylePropRecord(this.styleSheets[str_ctr].StyleProp, str_ref_ctr, 3, this.formulaParser));
                }
                else if (il.GetChunkObject() == VisioSectionType.Line)
                {
                    str_ref_ctr++;
                    list.Add(DiagramRecordBuilder.CreateLineRecord(this.styleSheets[str_ctr].Line, str_ref_ctr, 3, this.formulaParser));
                }
                else if (il.GetChunkObject() == VisioSectionType.Fill)
                {
                    str_ref_ctr++;
                    list.Add(DiagramRecordBuilder.CreateFillRecord(this.styleSheets[str_ctr].Fill, str_ref_ctr, 3, this.formulaParser));
                }
                else if (il.GetChunkObject() == VisioSectionType.TextBlock)
                {
                    str_ref_ctr++;
                    list.Add(DiagramRecordBuilder.BuildTextBlockSection(this.styleSheets[str_ctr].TextBlock, str_ref_ctr, 3, this.formulaParser));
                }
                else if (il.GetChunkObject() == VisioSectionType.Protection)
                {
                    str_ref_ctr++;
                    list.Add(DiagramRecordBuilder.CreateProtectionRecord(this.styleSheets[str_ctr].Protection, str_ref_ctr, 3, this.formulaParser));
                }
                else if (il.GetChunkObject() == VisioSectionType.Misc)
                {
                    str_ref_ctr++;
                    list.Add(DiagramRecordBuilder.BuildMiscSection(null, this.styleSheets[str_ctr].Misc, str_ref_ctr, 3, this.formulaParser));
                }
                else if (il.GetChunkObject() == VisioSectionType.Event)
                {
                    str_ref_ctr++;
                    list.Add(DiagramRecordBuilder.BuildEventSection(null, this.styleSheets[str_ctr].Event, str_ref_ctr, 3, this.formulaParser));
                }
                else if (il.GetChunkObject() == VisioSectionType.Help)
                {
                    str_ref_ctr++;
                    list.Add(DiagramRecordBuilder.BuildHelpSection(this.styleSheets[str_ctr].Help, str_ref_ctr, 3));
                }
                else if (il.GetChunkObject() == VisioSectionType.RulerGrid)
                {
                    str_ref_ctr++;
                    list.Add(DiagramRecordBuilder.BuildRulerGridSection(this.styleSheets[str_ctr].RulerGrid, str_ref_ctr, 3, this.formulaParser));
                }
                else if (il.GetChunkObject() == VisioSectionType.Image)
                {
                    str_ref_ctr++;
                    list.Add(DiagramRecordBuilder.BuildImageSection(this.styleSheets[str_ctr].Image, str_ref_ctr, 3, this.formulaParser));
                }
                else if (il.GetChunkObject() == VisioSectionType.Group)
                {
                    str_ref_ctr++;
                    list.Add(DiagramRecordBuilder.BuildGroupSection(this.styleSheets[str_ctr].Group, str_ref_ctr, 3, this.formulaParser));
                }
                else if (il.GetChunkObject() == VisioSectionType.Layout)
                {
                    str_ref_ctr++;
                    list.Add(DiagramRecordBuilder.CreateLayoutRecord(this.styleSheets[str_ctr].Layout, str_ref_ctr, 3, this.formulaParser));
                }
                else if (il.GetChunkObject() == VisioSectionType.PageLayout)
                {
                    str_ref_ctr++;
                    list.Add(DiagramRecordBuilder.BuildPageLayoutRecord(this.styleSheets[str_ctr].PageLayout, str_ref_ctr, 3, this.formulaParser));
                }
                else if (il.GetChunkObject() == VisioSectionType.CharList)
                {
                    // 105
                    char_ctr = -1;
                    list.Add(DiagramRecordBuilder.CreateVertexListRecord(105, il.GetHeader().vba(), 2, il.GetHeader().vbd()));
                }
                else if (il.GetChunkObject() == VisioSectionType.Char)
                {
                    char_ctr++;
                    // char_ctr both numbers the record and selects the Char, so Char segments must
                    // match the sheet's Chars in count and order.
                    list.Add(DiagramRecordBuilder.BuildCharRecord(this.styleSheets[str_ctr].Chars[char_ctr], char_ctr, 3, this.formulaParser));
                }
                else if (il.GetChunkObject() == VisioSectionType.ParaList)
                {
                    // 106
                    para_ctr = -1;
                    list.Add(DiagramRecordBuilder.CreateVertexListRecord(106, il.GetHeader().vba(), 2, il.GetHeader().vbd()));
                }
                else if (il.GetChunkObject() == VisioSectionType.Para)
                {
                    para_ctr++;
                    list.Add(DiagramRecordBuilder.BuildParaRecord(this.styleSheets[str_ctr].Paras[para_ctr], para_ctr, 3, this.formulaParser));
                }
                else if (il.GetChunkObject() == VisioSectionType.TabsList)
                {
                    // 107
                    tab_ctr = -1;
                    list.Add(DiagramRecordBuilder.CreateVertexListRecord(107, il.GetHeader().vba(), 2, il.GetHeader().vbd()));
                }
                else if (il.GetChunkObject() == VisioSectionType.Tabs3)
                {
                    tab_ctr++;
                    // Tab records from the source use the terminator variant, without the formula
                    // parser.
                    list.Add(DiagramRecordBuilder.BuildTabsRecordWithTerminator(this.styleSheets[str_ctr].TabsCollection[tab_ctr], tab_ctr, 3));
                }
                else if (il.GetChunkObject() == VisioSectionType.StringRefs)
                {
                    // Keeps the id from the segment header, but its entries are rebuilt from
                    // styleSheets.
                    list.Add(this.CreateStringRefsRecord(il.GetHeader().vba()));
                }
                else
                {
                    // Any other segment is copied through BinaryChunk2.aclm, and str_ref_ctr takes
                    // its header id.
                    str_ref_ctr = il.GetHeader().vba();
                    list.Add(BinaryChunk2.aclm(il));
                }
            }
        }
        return list;
    }

    /// <summary>
    /// rec_ctr numbers the top-level records, list_ctr a sheet's list records, and ctr the sections
    /// inside the 104 list. Each starts at 0 and advances only when a record is added.
    /// </summary>
    private List<BinaryChunk2> BuildRecords()
    {
        List<BinaryChunk2> list = new List<BinaryChunk2>();
        int ctr;
        int list_ctr;
        // Header count is one per sheet plus one for the string-reference record, so 7 sheets with
        // references give 8.
        int chi = this.styleSheets.Count;
        bool has_style_children = this.HasStringRefs();

        if (has_style_children)
        {
            chi++;
        }

        // Add the stylesheets header record.
        list.Add(this.CreateStyleSheetsHeader(chi));

        int rec_ctr = 0; // Record id counter.
        bool defaultStringRefs = false;

        for (int chid = 0; chid < this.styleSheets.Count; chid++)
        {
            // Once five sheet records exist and references are present, the reference record takes
            // id 5 ahead of the sixth sheet, which gets id 6, matching the shift in
            // CreateStringRefsRecord. rec_ctr passes 5 on the next record either way, so this
            // fires at most once.
            if (rec_ctr == 5)
            {
                if (has_style_children)
                {
                    list.Add(this.CreateStringRefsRecord(rec_ctr++));
                    defaultStringRefs = true;
                }
            }

            StyleSheet ss = this.styleSheets[chid];

            list_ctr = 0;
            // Declares how many list records follow the sheet: exactly the 104 list plus whichever
            // 105, 106 and 107 lists are written below.
            int styChildren = this.CountChildren(ss);
            list.Add(this.CreateStyleSheetRecord(ss, rec_ctr++, styChildren));

            // 104
            int str_chi = this.CountSections(ss);
            // The 104 list is always first, at list_ctr 0, and declares str_chi records, so each
            // section test below must match its twin in CountSections.
            list.Add(DiagramRecordBuilder.CreateVertexListRecord(104, list_ctr++, 2, str_chi));

            // ctr grows only when a section is written, which keeps ids contiguous: a sheet whose
            // only non-default sections are Line and Fill gets ids 0 and 1.
            ctr = 0;
            if (!ss.StyleProp.afug())
            {
                list.Add(DiagramRecordBuilder.BuildStylePropRecord(ss.afwk(), ctr++, 3, this.formulaParser));
            }

            if (!ss.Line.IsDefault)
            {
                list.Add(DiagramRecordBuilder.CreateLineRecord(ss.agmy, ctr++, 3, this.formulaParser));
            }

            if (!ss.Fill.IsDefault)
            {
                list.Add(DiagramRecordBuilder.CreateFillRecord(ss.agmz, ctr++, 3, this.formulaParser));
            }

            if (!ss.TextBlock.afys())
            {
                list.Add(DiagramRecordBuilder.BuildTextBlockSection(ss.TextBlock, ctr++, 3, this.formulaParser));
            }

            if (!ss.Protection.aeyu())
            {
                list.Add(DiagramRecordBuilder.CreateProtectionRecord(ss.Protection, ctr++, 3, this.formulaParser));
            }

            if (!ss.Misc.aelc())
            {
                list.Add(DiagramRecordBuilder.BuildMiscSection(null, ss.Misc, ctr++, 3, this.formulaParser));
            }

            if (!ss.Event.adqs())
            {
                list.Add(DiagramRecordBuilder.BuildEventSection(null, ss.Event, ctr++, 3, this.formulaParser));
            }

            if (!ss.Help.aeai())
            {
                list.Add(DiagramRecordBuilder.BuildHelpSection(ss.Help, ctr++, 3));
            }

            if (!ss.afwg().aeef())
            {
                // CountSections counts the afwg section too, so the 104 list's declared count
                // includes this record when it is written.
                list.Add(DiagramRecordBuilder.CreateLayerMemberRecord(ss.afwg(), ctr++, 3));
            }

            if (!ss.RulerGrid.afer())
            {
                list.Add(DiagramRecordBuilder.BuildRulerGridSection(ss.RulerGrid, ctr++, 3, this.formulaParser));
            }

            if (!ss.Image.aebt())
            {
                list.Add(DiagramRecordBuilder.BuildImageSection(ss.Image, ctr++, 3, this.formulaParser));
            }

            if (!ss.Group.adyq())
            {
                list.Add(DiagramRecordBuilder.BuildGroupSection(ss.Group, ctr++, 3, this.formulaParser));
            }

            if (!ss.Layout.aeff())
            {
                list.Add(DiagramRecordBuilder.CreateLayoutRecord(ss.Layout, ctr++, 3, this.formulaParser));
            }

            if (!ss.PageLayout.aeqo())
            {
                list.Add(DiagramRecordBuilder.BuildPageLayoutRecord(ss.PageLayout, ctr++, 3, this.formulaParser));
            }

            if (!ss.afwh().aewa())
            {
                list.Add(DiagramRecordBuilder.BuildPrintPropsRecord(ss.afwh(), ctr++, 3, this.formulaParser));
            }

            if (!ss.afwi().aero())
            {
                list.Add(DiagramRecordBuilder.BuildPageSheetRecord(null, ss.afwi(), ctr++, 3));
            }

            // 105
            if (ss.Chars.Count > 0)
            {
                // Chars are numbered from 0 within their own 105 list.
                CharCollection chrC = ss.afwn();
                list.Add(DiagramRecordBuilder.CreateVertexListRecord(105, list_ctr++, 2, chrC.Count));

                // Store the Chars.
                int char_ctr = 0;
                foreach (Aspose.Diagram.Char chr in chrC)
                {
                    list.Add(DiagramRecordBuilder.BuildCharRecord(chr, char_ctr, 3, this.formulaParser));
                    char_ctr++;
                }
            }

            // 106
            if (ss.Paras.Count > 0)
            {
                list.Add(DiagramRecordBuilder.CreateVertexListRecord(106, list_ctr++, 2, ss.Paras.Count));

                // Store the Paras.
                int para_ctr = 0;
                foreach (Para para in ss.Paras)
                {
                    list.Add(DiagramRecordBuilder.BuildParaRecord(para, para_ctr, 3, this.formulaParser));
                    para_ctr++;
                }
            }

            // 107
            if (ss.TabsCollection.Count > 0)
            {
                // The 107 list takes the next list_ctr, so it gets 1, 2 or 3 depending on which
                // earlier lists were written.
                list.Add(DiagramRecordBuilder.CreateVertexListRecord(107, list_ctr++, 2, ss.TabsCollection.Count));

                // Store the Tabs.
                int tab_ctr = 0;
                foreach (TabCollection tab in ss.TabsCollection)
                {
                    list.Add(DiagramRecordBuilder.BuildTabsRecord(tab, tab_ctr, 3, this.formulaParser));
                    tab_ctr++;
                }
            }
        }

        // String references not written yet: write them at the end.
        if (has_style_children && !defaultStringRefs)
        {
            // Reached when references exist but rec_ctr never stood at 5 at the top of an
            // iteration, as with exactly five sheets; the record then gets id 5 after the last
            // sheet.
            list.Add(this.CreateStringRefsRecord(rec_ctr++));
        }
        return list;
    }

    private void ResolveParent(StyleSheet child, StyleSheet parent)
    {
        child.StyleProp.afug();
    }

    /// <summary>
    /// With chars and paras but no tabs the result is 3, matching the 104, 105 and 106 lists.
    /// </summary>
    private int CountChildren(StyleSheet ss)
    {
        // There is definitely one child for the style properties.
        int child_ctr = 1;
        if (ss.Chars.Count > 0)
        {
            child_ctr++;
        }
        if (ss.Paras.Count > 0)
        {
            child_ctr++;
        }
        if (ss.TabsCollection.Count > 0)
        {
            child_ctr++;
        }
        return child_ctr;
    }

    /// <summary>
    /// Tests the same sixteen conditions as BuildRecords, in the same order. The result is the
    /// record count declared in the 104 list, so the two must change together.
    /// </summary>
    private int CountSections(StyleSheet ss)
    {
        int str_ref_ctr = 0;
        if (!ss.StyleProp.afug())
        {
            str_ref_ctr++;
        }
        if (!ss.Line.IsDefault)
        {
            str_ref_ctr++;
        }
        if (!ss.Fill.IsDefault)
        {
            str_ref_ctr++;
        }
        if (!ss.TextBlock.afys())
        {
            str_ref_ctr++;
        }
        if (!ss.Protection.aeyu())
        {
            str_ref_ctr++;
        }
        if (!ss.Misc.aelc())
        {
            str_ref_ctr++;
        }
        if (!ss.Event.adqs())
        {
            str_ref_ctr++;
        }
        if (!ss.Help.aeai())
        {
            str_ref_ctr++;
        }
        if (!ss.afwg().aeef())
        {
            str_ref_ctr++;
        }
        if (!ss.RulerGrid.afer())
        {
            str_ref_ctr++;
        }
        if (!ss.Image.aebt())
        {
            str_ref_ctr++;
        }
        if (!ss.Group.adyq())
        {
            str_ref_ctr++;
        }
        if (!ss.Layout.aeff())
        {
            str_ref_ctr++;
        }
        if (!ss.PageLayout.aeqo())
        {
            str_ref_ctr++;
        }
        if (!ss.afwh().aewa())
        {
            str_ref_ctr++;
        }
        if (!ss.afwi().aero())
        {
            str_ref_ctr++;
        }
        return str_ref_ctr;
    }

    /// <summary>
    /// Pieces are appended in record order: the BinaryRecord8 prefix with id -1 and child count
    /// chi, the 28-byte block, the data bytes, then the checksum.
    /// </summary>
    private BinaryChunk2 CreateStyleSheetsHeader(int chi)
    {
        BinaryChunk2 dis = new BinaryChunk2();

        // Call the Prefix Entity Type constructor.
        dis.aclm(new BinaryRecord8(-1, 28, 26, chi, 0, 0));

        // Make 28 data bytes. The length doesn't include the byte for the length.
        byte[] prf = new byte[28];
        prf[0] = 28;
        dis.aclm(prf);

        // Now write the IDCounter, which is 4 bytes long.
        byte[] dataBytes = new byte[8];
        // Only the first four of the eight data bytes carry chi; the rest stay zero.
        System.Array.Copy(System.BitConverter.GetBytes(chi), 0, dataBytes, 0, 4);
        dis.aclq(dataBytes);

        // Write an empty checksum.
        dis.aclp(new byte[4]);
        return dis;
    }

    /// <summary>
    /// Same layout as the header but with a 68-byte block. The prefix carries the sheet's ID and
    /// child_ctr, and child_ctr is also copied into the first four data bytes.
    /// </summary>
    private BinaryChunk2 CreateStyleSheetRecord(StyleSheet ss, int list_count, int child_ctr)
    {
        BinaryChunk2 dis = new BinaryChunk2();
        dis.aclm(new BinaryRecord8(ss.ID, 68, 74, child_ctr, 1, 84));

        byte[] prf = new byte[68];
        prf[0] = 68;

        // Write in the -1s.
        for (int ctr = 10; ctr < 54; ctr += 4)
        {
            // Fills eleven 4-byte slots at offsets 10 through 50 with -1. The fill, line and text
            // style ids below overwrite the slots at 34, 42 and 50, so a null style leaves -1 in
            // its slot.
            System.Array.Copy(System.BitConverter.GetBytes(-1), 0, prf, ctr, 4);
        }

        // Set up the properties stuff.
        if (ss.LineStyle != null)
        {
            System.Array.Copy(System.BitConverter.GetBytes(ss.LineStyle.ID), 0, prf, 42, 4);
        }
        if (ss.FillStyle != null)
        {
            System.Array.Copy(System.BitConverter.GetBytes(ss.FillStyle.ID), 0, prf, 34, 4);
        }
        if (ss.TextStyle != null)
        {
            System.Array.Copy(System.BitConverter.GetBytes(ss.TextStyle.ID), 0, prf, 50, 4);
        }

        dis.aclm(prf);

        byte[] dataBytes = new byte[8];
        System.Array.Copy(System.BitConverter.GetBytes(child_ctr), 0, dataBytes, 0, 4);
        dis.aclq(dataBytes);

        // Append empty checksum.
        dis.aclp(new byte[4]);
        return dis;
    }

    /// <summary>
    /// Needs at least five sheets. Only sheets from position 4 onward are checked, and one whose
    /// afvr is not -1 suffices.
    /// </summary>
    private bool HasStringRefs()
    {
        bool has_style_children = false;
        if (this.styleSheets.Count > 4)
        {
            for (int ctr = 4; ctr < this.styleSheets.Count; ctr++)
            {
                StyleSheet ss = this.styleSheets[ctr];
                if (ss.afvr != -1)
                {
                    has_style_children = true;
                    break;
                }
            }
        }
        return has_style_children;
    }

    /// <summary>
    /// Adds RgbColor(index, afvr, afvs) for each sheet from position 4 on whose afvr is not -1.
    /// index is the sheet's position, raised by one from position 5 on to match the ids
    /// BuildRecords gives when this record takes id 5: position 4 stays 4, and position 5 becomes
    /// 6.
    /// </summary>
    private BinaryChunk2 CreateStringRefsRecord(int rec_ctr)
    {
        ArrayList a = new ArrayList();

        if (this.styleSheets.Count > 4)
        {
            for (int ctr = 4; ctr < this.styleSheets.Count; ctr++)
            {
                StyleSheet ss = this.styleSheets[ctr];
                int index = ctr;
                if (index >= 5)
                {
                    index++;
                }
                if (ss.afvr != -1)
                {
                    a.Add(new RgbColor(index, ss.afvr, ss.afvs));
                }
            }
        }

        return DiagramRecordBuilder.CreateIdListRecord(rec_ctr, 1, a);
    }

    #endregion
}
