/*
 * Writes a Paragraph's item batches as table rows into a BuilderContext using Word binary property
 * modifiers (sprms). For each batch, BuildRowDefinition first attaches every cell's paragraphs
 * with in-table sprms and builds an IndexedRecordBlock of cell formats and boundaries. WriteTable
 * then serializes that block into sprmTDefTable and emits the row-end properties. nestingLevel
 * starts at 1, is raised while an inner table is written, and feeds each sprmPItap.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class TableWriter
{
    private int nestingLevel = 1;

    /// <summary>
    /// The record writes itself through a BinaryWriter over a MemoryStream, and ToArray returns
    /// every byte written.
    /// </summary>
    internal byte[] Serialize(RecordBase a)
    {
        MemoryStream memoryStream = new MemoryStream();
        a.__ne615c8d6406eccdde53b4a9c(new BinaryWriter(memoryStream));
        memoryStream.Flush();
        return memoryStream.ToArray();
    }

    /// <summary>
    /// All four border blocks are zeroed. The count is a.fijc() passed through UnitConverter2.cgcc
    /// and cast to short, and BuildRowDefinition adds it to the cell boundaries.
    /// </summary>
    public StateRecord CreateCellFormat(CellSource a)
    {
        StateRecord record = new StateRecord();
        record.SetTertiaryBlock(new BorderSpec(0, 0, 0, 0, false, false));
        record.SetPrimaryBlock(new BorderSpec(0, 0, 0, 0, false, false));
        record.SetSecondaryBlock(new BorderSpec(0, 0, 0, 0, false, false));
        record.SetQuaternaryBlock(new BorderSpec(0, 0, 0, 0, false, false));
        record.SetHeader(new ParagraphBorders(0, (ParagraphBorders.euf)0, (ParagraphBorders.eug)0, (ParagraphBorders.euh)0, (ParagraphBorders.eue)3, false, false, false));
        record.SetCount((short)UnitConverter2.cgcc(a.fijc()));
        return record;
    }

    private IndexedRecordBlock BuildRowDefinition(ItemBatch a, BuilderContext b)
    {
        // flag is true when the output format is DocX, and it is passed to every property write
        // below.
        bool flag = b.gtyi().eapr().afwh() == Aspose.Doc.wordcore.DocFormat.DocX;
        IndexedRecordBlock block = new IndexedRecordBlock();
        block.SetMaxIndex((short)a.GetItems().Count);
        // The value read by gtyk is saved and restored at the end, because a nested row changes it
        // to '\r'.
        char c = b.gtyk();
        if (nestingLevel > 1)
        {
            b.gtyl('\r');
        }

        for (int i = 0; i < a.GetItems().Count; i++)
        {
            StateRecord record = CreateCellFormat(a.GetItems()[i]);
            block.GetEntries().Add(record);
            // Boundaries accumulate from -600. Cells with counts 1000 and 2000 give -600, 400 and
            // 2400, one more value than there are cells.
            if (i == 0)
            {
                block.GetIndexValues().Add(-600);
            }

            block.GetIndexValues().Add((short)(block.GetIndexValues()[i] + record.GetCount()));
            // A cell with no content gets an EmptyParagraph, so at least one paragraph and its
            // properties are written.
            if (a.GetItems()[i].fijf().Count == 0)
            {
                a.GetItems()[i].fijf().Add(new EmptyParagraph());
            }

            for (int j = 0; j < a.GetItems()[i].fijf().Count; j++)
            {
                // At nesting level 1, a cell's last paragraph is attached while the character is
                // 7; it is set back to '\r' after each paragraph.
                if (j == a.GetItems()[i].fijf().Count - 1 && nestingLevel == 1)
                {
                    b.gtyl('\u0007');
                }

                a.GetItems()[i].fijf()[j].Attach(b);
                // A Paragraph item is followed by an extra EmptyParagraph attached right after it.
                if (a.GetItems()[i].fijf()[j] is Paragraph)
                {
                    EmptyParagraph empty = new EmptyParagraph();
                    empty.Attach(b);
                }

                b.gtyl('\r');
                // Each cell paragraph is marked in-table at the current nesting depth, with fixed
                // sprmPRsid bytes.
                Paragraphs2 properties = new Paragraphs2();
                properties.dumc(0);
                System.Collections.Generic.List<BlockItem> list = properties.duma();
                byte[] array = new byte[1] { 1 };
                list.Add(Sprm.Create(SprmCode.sprmPFInTable, array));
                properties.duma().Add(Sprm.Create(SprmCode.sprmPItap, nestingLevel));
                properties.duma().Add(Sprm.Create(SprmCode.sprmPRsid, new byte[4] { 198, 90, 254, 0 }));

                b.gtyi().eaqi().asyb(properties, flag);
            }

            // Nested cells also get sprmPFInnerTableCell after their paragraphs.
            if (nestingLevel > 1)
            {
                Paragraphs2 properties2 = new Paragraphs2();
                properties2.dumc(0);
                System.Collections.Generic.List<BlockItem> list2 = properties2.duma();
                byte[] array2 = new byte[1] { 1 };
                list2.Add(Sprm.Create(SprmCode.sprmPFInnerTableCell, array2));
                b.gtyi().eaqi().asyb(properties2, flag);
            }

            if (a.GetItems()[i].fijf().Count == 0)
            {
                b.gtyi().eaql().ciht((nestingLevel > 1) ? StringTable5.Lookup(-844753817) : StringTable5.Lookup(-844714256));
                b.gtyi().eaqj().dwjm(b.gtyi().eaql().cihn());
                Paragraphs2 properties3 = new Paragraphs2();
                properties3.dumc(0);
                System.Collections.Generic.List<BlockItem> list3 = properties3.duma();
                byte[] array3 = new byte[1] { 1 };
                list3.Add(Sprm.Create(SprmCode.sprmPFInTable, array3));
                properties3.duma().Add(Sprm.Create(SprmCode.sprmPItap, nestingLevel));
                properties3.duma().Add(Sprm.Create(SprmCode.sprmPRsid, new byte[4] { 198, 90, 254, 0 }));
                b.gtyi().eaqi().asxy(properties3, b.gtyi().eaql().cihn(), flag);
            }
        }

        // Restores the saved character so that writing after the nested row resumes with it.
        if (nestingLevel > 1)
        {
            b.gtyl(c);
        }

        return block;
    }

    public void WriteTable(Paragraph a, BuilderContext b)
    {
        if (a == null)
        {
            return;
        }

        try
        {
            // An inner table raises nestingLevel before its rows are built, and the finally block
            // lowers it again even if writing throws.
            if (a.dvxy())
            {
                nestingLevel++;
            }

            foreach (ItemBatch item in a.dvxx())
            {
                ItemBatch batch = item;
                Paragraphs2 properties = new Paragraphs2();
                // Inner rows carry the inner-cell and inner-row sprms, and top-level rows carry
                // sprmPFTtp.
                if (a.dvxy())
                {
                    properties.duma().Add(Sprm.Create(SprmCode.sprmPFInnerTableCell, new byte[1] { 1 }));
                    properties.duma().Add(Sprm.Create(SprmCode.sprmPFInnerTtp, new byte[1] { 1 }));
                }
                else
                {
                    properties.duma().Add(Sprm.Create(SprmCode.sprmPFTtp, new byte[1] { 1 }));
                }

                properties.duma().Add(Sprm.Create(SprmCode.sprmPFInTable, new byte[1] { 1 }));
                properties.duma().Add(Sprm.Create(SprmCode.sprmTJc90, a.dvya()));
                properties.duma().Add(Sprm.Create(SprmCode.sprmPItap, nestingLevel));
                // BuildRowDefinition attaches all cell contents as it runs, so the cells are
                // written before this row-end paragraph's properties.
                properties.duma().Add(Sprm.Create(SprmCode.sprmTDefTable, Serialize(BuildRowDefinition(batch, b))));
                properties.duma().Add(Sprm.Create(SprmCode.sprmTTlp, new byte[4] { 0, 0, 160, 4 }));
                properties.duma().Add(Sprm.Create(SprmCode.sprmTTableWidth, new byte[3] { 1, 0, 0 }));
                properties.duma().Add(Sprm.Create(SprmCode.sprmTFAutofit, new byte[1]));
                // Row height goes through the same UnitConverter2.cgcc conversion used for the
                // cell counts.
                properties.duma().Add(Sprm.Create(SprmCode.sprmTDyaRowHeight, (short)UnitConverter2.cgcc(batch.GetItemSize())));
                properties.duma().Add(Sprm.Create(SprmCode.sprmTWidthIndent, new byte[3] { 3, 0, 0 }));
                properties.duma().Add(Sprm.Create(SprmCode.sprmTRsid, new byte[4] { 120, 34, 215, 0 }));
                properties.duma().Add(Sprm.Create(SprmCode.sprmTJc, a.dvya()));
                // The looked-up string depends on whether the table is inner, matching the choice
                // made for empty cells in BuildRowDefinition.
                b.gtyi().eaql().ciht(a.dvxy() ? StringTable5.Lookup(-844753817) : StringTable5.Lookup(-844714256));
                b.gtyi().eaqj().dwjm(b.gtyi().eaql().cihn());
                properties.dumf();
                b.gtyi().eaqi().asxy(properties, b.gtyi().eaql().cihn(), b.gtyi().eapr().afwh() == Aspose.Doc.wordcore.DocFormat.DocX);
            }
        }
        finally
        {
            if (a.dvxy())
            {
                nestingLevel--;
            }
        }
    }
}
