/*
 * Turns one laid-out paragraph, held as a Polyline of text runs and tab points, into written runs
 * plus a paragraph property record made of sprm operations. WriteTableRow may first call
 * BalanceLineWidths, which stores a right-side gap in the paragraph's opacity value. It then
 * rewrites some tabs as spaces, writes each run and a paragraph mark through the DocWriter, and
 * builds sprm items from the paragraph's measurements. The paragraph's point list is shared state:
 * both tab rewriting and tab-stop output remove entries from it, so the points left afterwards are
 * ones that no tab used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Aspose.Doc.wordcore;

/// <summary>
/// Holds no state of its own; each call works only on the paragraph and the writer passed in.
/// </summary>
internal sealed class TableRowWriter
{
    /// <summary>
    /// Checks whether every line of a multi-line paragraph reaches the same right edge and, if that
    /// edge falls short of the given width, stores the gap as the paragraph's opacity, which
    /// WriteTableRow later writes as sprmPDxaAbs. It returns without changing anything when there
    /// are fewer than two lines, when a later line starts with a tab run wider than a space, or
    /// when any line plus the next line's leading width stays below the widest line end.
    /// </summary>
    static void BalanceLineWidths(Polyline paragraph, float paragrafLineSpacing)
    {

        List<TextLine3> lines = paragraph.GetSubpaths();
        if (lines.Count < 2)
        {
            return;
        }

        // Widest line end, counting trailing width; lines ending at 70 and 80 give 80.
        float maxIndentEnd = 0;
        for (int i = 0; i < lines.Count; i++)
        {
            maxIndentEnd = Math.Max(maxIndentEnd, lines[i].MeasureWidth() + lines[i].MeasureTrailingWidth());
        }
        for (int i = 0; i < lines.Count; i++)
        {
            TextFormat firstItem = lines[i].GetWords()[0];

            // From the second line on, a leading tab run wider than one space of its parent font
            // and size stops the balancing.
            if (i > 0 && firstItem.GetName().StartsWith("\t"))
            {
                if (firstItem.GetSize() > firstItem.GetParent().GetFont().fvak(' ', firstItem.GetParent().GetSize()))
                {
                    return;
                }
            }

            if (i < lines.Count - 1)
            {
                // If this line plus the next line's leading width still ends before the widest
                // end, nothing is stored.
                if (lines[i].MeasureWidth() + lines[i].MeasureTrailingWidth() + lines[i + 1].MeasureLeadingWidth() < maxIndentEnd)
                {
                    return;
                }
            }
        }

        // Worked case: a width of 100 and a widest end of 80 store 20; a widest end of 100 or more
        // stores nothing.
        if (maxIndentEnd >= paragrafLineSpacing)
        {
            return;
        }
        paragraph.SetOpacity(paragrafLineSpacing - maxIndentEnd);
    }

    /// <summary>
    /// Writes the paragraph's runs and, when Closed, a paragraph mark, then builds a property
    /// record from the paragraph's values and passes it to cfev. Tab points are removed from the
    /// paragraph along the way, so a second call on the same paragraph sees fewer points.
    /// </summary>
    public void WriteTableRow(Polyline paragraph, DocWriter fi)
    {
        TextFormat paragraphMark;
        // Balancing runs only when donw() on the document settings chain is false; fi.GetScale()
        // is the width that the lines are compared against.
        if (!fi.GetDocument().cjum().girl().donw())
        {
            BalanceLineWidths(paragraph, fi.GetScale());
        }

        if (paragraph.GetPoints().Count > 0)
        {
            StringBuilder sb = new StringBuilder();
            foreach (TextFormat run in paragraph.GetSegments())
            {
                sb.Append(run.GetName());
            }

            // Tab rewriting is considered only when the run text contains a '\r' or the paragraph
            // has more than 64 tab points.
            if (sb.ToString().Split('\r').Length - 1 > 0 || paragraph.GetPoints().Count > 64)
            {
                bool equalsTabPositions = true;
                float firstPosition = 0;
                // Finds whether every point shares the first point's X; points all at one X are
                // left alone unless there are more than 64.
                for (int tabIndex = 0; tabIndex < paragraph.GetPoints().Count; tabIndex++)
                {
                    Polyline.Vertex tab = paragraph.GetPoints()[tabIndex];
                    if (tabIndex == 0)
                    {
                        firstPosition = tab.GetX();
                    }
                    else
                    {
                        if (!firstPosition.Equals(tab.GetX()))
                        {
                            equalsTabPositions = false;
                            break;
                        }
                    }
                }
                if (!equalsTabPositions || paragraph.GetPoints().Count > 64)
                {
                    int counter = 0;
                    // Tabs in runs up to and including the first run that contains '\r' are only
                    // counted; counter then indexes the first point that belongs to the text after
                    // that break.
                    bool startParagr = false;

                    foreach (TextFormat run in paragraph.GetSegments())
                    {
                        if (!String.IsNullOrEmpty(run.GetName()) && paragraph.GetPoints().Count != 0)
                        {
                            int tabpos = run.GetName().Split('\t').Length - 1;

                            if (!startParagr)
                            {
                                counter += tabpos;
                                if (run.GetName().IndexOf('\r') != -1)
                                {
                                    startParagr = true;
                                }
                            }
                            else if (startParagr)
                            {
                                // Each later tab becomes round(Y) spaces, with a minimum of one,
                                // taken from the point at counter, and that point is removed. The
                                // removal shifts the next point into the same index, so counter
                                // never moves. Y values of 3.4 and then 0.2 give three spaces and
                                // then one.
                                for (int i = 0; i < tabpos; i++)
                                {
                                    if (counter < paragraph.GetPoints().Count)
                                    {
                                        int pos = run.GetName().IndexOf('\t');
                                        run.SetName(run.GetName().Remove(pos, 1));
                                        int pos2 = (int)Math.Round((double)paragraph.GetPoints()[counter].GetY());
                                        if (pos2 == 0)
                                            pos2 = 1;
                                        StringBuilder sb2 = new StringBuilder();
                                        for (int k = 0; k < pos2; k++)
                                        {
                                            sb2.Append(' ');
                                        }
                                        run.SetName(run.GetName().Insert(pos, sb2.ToString()));
                                        paragraph.GetPoints().RemoveAt(counter);

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Ends up holding the parent font of the last run, which the paragraph mark copies.
        TextFont paragraphFormat = null;
        foreach (TextFormat item in paragraph.GetSegments())
        {
            paragraphFormat = item.GetParent();
            item.__n8434553e4cedd6c23429b2a2(fi);
        }
        if (paragraph.Closed)
        {
            // When a last-run font exists, the mark is a run holding the writer's line break. It
            // takes that font only when the font has a space glyph whose bdjw() is zero; otherwise
            // fi.GetLabel() and the font size are set on its own metrics.
            if (paragraphFormat != null)
            {
                paragraphMark = new TextFormat();
                paragraphMark.SetName(fi.GetLineBreak().ToString());
                if (paragraphFormat.GetFont().fuyw()[' '] == null || paragraphFormat.GetFont().fuyw()[' '].bdjw() != 0)
                {
                    paragraphMark.GetMetrics().gppm(fi.GetLabel());
                    paragraphMark.GetMetrics().gppo(paragraphFormat.GetSize());
                }
                else
                {
                    paragraphMark.SetParent(paragraphFormat);
                }
                paragraphMark.SetColor(Color.Black);
                paragraphMark.__n8434553e4cedd6c23429b2a2(fi);
            }
            else
            {
                // Without a last-run font, the line break goes to cjvg().ckkl, and ckkf() from
                // that same object is passed to cjve().dhrf.
                fi.GetDocument().cjvg().ckkl(fi.GetLineBreak().ToString());
                fi.GetDocument().cjve().dhrf(fi.GetDocument().cjvg().ckkf());
            }
        }

        ItemListRecord2 papx1 = new ItemListRecord2();
        papx1.SetItemCount(0);
        // Height takes priority over depth; when both are zero the value is 0.
        papx1.GetItems().Add(SprmOperation2.CreateFromShort(SprmOperation.sprmPNest, paragraph.GetHeight() != 0 ? (short)UnitConversion.PointsToRoundedTwips(paragraph.GetHeight()) : paragraph.GetDepth() != 0 ? (short)UnitConversion.PointsToRoundedTwips(paragraph.GetDepth()) : (short)0));
        if (paragraph.GetSegments().Count > 0)
        {
            object firstSegment = paragraph.GetSegments()[0];

            // When the first run is a VersionSpec, list level 0 is added, and its Minor() becomes
            // the sprmPIlfo value.
            VersionSpec listLevel = firstSegment as VersionSpec;
            if (listLevel != null)
            {
                papx1.GetItems().Add(SprmOperation2.CreateFromBytes(SprmOperation.sprmPIlvl, new byte[1]));
                papx1.GetItems().Add(SprmOperation2.CreateFromShort(SprmOperation.sprmPIlfo, listLevel.Minor()));
            }
        }
        if (paragraph.GetPoints().Count > 0)
        {
            TableProperties2 tabs = new TableProperties2();
            StringBuilder sb = new StringBuilder();
            foreach (TextFormat run in paragraph.GetSegments())
            {
                sb.Append(run.GetName());
            }
            // Counts the tabs in the text as it now stands, after any rewriting above; only that
            // many points become tab stops. Two tabs and three points emit the first two points,
            // remove them, and leave one.
            int tabLength = sb.ToString().Split('\t').Length - 1;

            int tabcount = 0;
            foreach (Polyline.Vertex tab in paragraph.GetPoints())
            {
                if (tabcount != tabLength)
                {
                    // An X of 0 is written as 1 point.
                    tabs.gdzs().druj().Add((short)UnitConversion.PointsToRoundedTwips(tab.GetX() != 0 ? tab.GetX() : 1));
                    PackedFlagsRecord3 tabDescriptor = new PackedFlagsRecord3();
                    tabDescriptor.SetKind(tab.GetAnchor());
                    tabDescriptor.SetMode(tab.GetHandle());
                    tabs.gdzs().druk().Add(tabDescriptor);
                    tabcount++;
                }
            }
            // Clamped so RemoveRange never asks for more points than exist; five tabs with three
            // points remove all three.
            if (tabLength > paragraph.GetPoints().Count)
            {
                tabLength = paragraph.GetPoints().Count;
            }

            paragraph.GetPoints().RemoveRange(0, tabLength);


            MemoryStream stream = new MemoryStream();
            // The serialised tab stops become the raw operand of sprmPChgTabsPapx.
            tabs.__nc8fb41e595cffe61f801d7f9(new BinaryWriter(stream));
            papx1.GetItems().Add(SprmOperation2.CreateFromBytes(SprmOperation.sprmPChgTabsPapx, stream.ToArray()));

        }

        // Uses the gap stored by BalanceLineWidths less 2 points, so a 20-point gap is written as
        // 18 points.
        papx1.GetItems().Add(SprmOperation2.CreateFromShort(SprmOperation.sprmPDxaAbs, paragraph.GetOpacity() != 0 ? (short)UnitConversion.PointsToRoundedTwips(paragraph.GetOpacity() - 2) : (short)0));
        // Left indent and first-line indent are written only above 1 point, and space before only
        // above 0.
        papx1.GetItems().Add(SprmOperation2.CreateFromShort(SprmOperation.sprmPDxaLeft, paragraph.GetThickness() > 1 ? (short)UnitConversion.PointsToRoundedTwips(paragraph.GetThickness()) : (short)0));
        papx1.GetItems().Add(SprmOperation2.CreateFromShort(SprmOperation.sprmPDxaLeft1, paragraph.GetAngle() > 1 ? (short)UnitConversion.PointsToRoundedTwips(paragraph.GetAngle()) : (short)0));
        papx1.GetItems().Add(SprmOperation2.CreateFromShort(SprmOperation.sprmPDyaBefore, paragraph.GetRotation() > 0 ? (short)UnitConversion.PointsToRoundedTwips(paragraph.GetRotation()) : (short)0));
        // Above 1 point, the converted radius is subtracted from 0x10000, so 240 twips gives
        // 65296. Otherwise the converted value is used as is, because ?: binds more loosely than
        // |.
        int lineSpacing = paragraph.GetRadius() > 1 ? unchecked((int)0x10000) - (short)UnitConversion.PointsToRoundedTwips(paragraph.GetRadius()) : 0 | (short)UnitConversion.PointsToRoundedTwips(paragraph.GetRadius());
        papx1.GetItems().Add(SprmOperation2.CreateFromInt(SprmOperation.sprmPDyaLine, paragraph.GetRadius() != 0 ? lineSpacing : 0));
        papx1.GetItems().Add(SprmOperation2.CreateFromShort(SprmOperation.sprmPDyaAfter, paragraph.GetOffset() != 0 ? (short)UnitConversion.PointsToRoundedTwips(paragraph.GetOffset()) : (short)0));

        // A fixed four-byte value is written as the revision save id.
        papx1.GetItems().Add(SprmOperation2.CreateFromBytes(SprmOperation.sprmPRsid, new byte[] { 0x20, 0x4B, 0xDD, 0x00 }));

        // Only Center and Right change jc; Left and any other alignment stay at 0.
        byte jc = 0;
        /*
         * sprmPJc
         * 0:paragraph aligned left.
         * 1:paragraph aligned center.
         * 2:paragraph aligned right.
         * For further information refer to §17.3.1.13 of [ISO-IEC29500-1].
         *
        */
        switch (paragraph.GetFill())
        {
            case Alignment3.Center:
                jc = 1;
                break;
            case Alignment3.Left:
                jc = 0;
                break;
            case Alignment3.Right:
                jc = 2;
                break;
        }
        papx1.GetItems().Add(SprmOperation2.CreateFromBytes(SprmOperation.sprmPJc, new byte[] { jc }));

        // Runs after the last item is added, so the record's length covers every sprm.
        papx1.RecalculateByteLength();

        // The record goes to cfev together with ckkf() and a flag that is true when the document
        // format is DocX.
        fi.GetDocument().cjvd().cfev(papx1, fi.GetDocument().cjvg().ckkf(), fi.GetDocument().cjum().girm() == DocFormat.DocX);

    }
}
