/*
 * Turns a document's embedded files into a new one-page document that holds a bordered table of
 * their names, modification dates and sizes. ExportEmbeddedFiles checks the input, and
 * BuildFileTable puts the data into a string grid whose row 0 is the header. FillTable then copies
 * that grid into a table on a page with margins of 24 on every side. Reload saves the finished
 * document to memory, disposes it and returns a copy read back from that memory.
 */
using DraneZo;
using System;
using System.IO;

namespace GalnoRas.Merger.Internal
{
    internal static class EmbeddedFileReport
    {
        /// <summary>
        /// Rejects a null document and one with no embedded files, so the report always has the
        /// header row and at least one data row.
        /// </summary>
        public static Document ExportEmbeddedFiles(Document document)
        {
            if (document == null)
            {
                throw new ArgumentNullException(ResourceStrings.GetString(-1934671016));
            }
            if (document.EmbeddedFiles.Count == 0)
            {
                throw new ArgumentException(ResourceStrings.GetString(-1934671033));
            }
            String[,] rows = BuildFileTable(document);
            Document report = new Document();
            Page page = report.Pages.Add();
            page.PageInfo.Margin.Top = 24;
            page.PageInfo.Margin.Left = 24;
            page.PageInfo.Margin.Bottom = 24;
            page.PageInfo.Margin.Right = 24;
            Table table = new Table();
            page.Paragraphs.Add(table);
            table.ColumnAdjustment = ColumnAdjustment.AutoFitToWindow;
            table.DefaultCellBorder = new BorderInfo(BorderSide.All, 0.1f);
            table.Border = new BorderInfo(BorderSide.None, 0);
            table.DefaultCellPadding = CreateCellPadding();
            FillTable(table, rows);
            return Reload(report);
        }

        private static String[,] BuildFileTable(Document document)
        {
            // The grid has Count + 1 rows, because row 0 holds the three header texts;
            // EmbeddedFiles is read with indices 1 through Count, so grid row i matches file i.
            String[,] rows = new String[document.EmbeddedFiles.Count + 1, 3];
            rows[0, 0] = ResourceStrings.GetString(-1934655618);
            rows[0, 1] = ResourceStrings.GetString(-1934671087);
            rows[0, 2] = ResourceStrings.GetString(-1934671104);
            for (Int32 index = 1; index <= document.EmbeddedFiles.Count; index++)
            {
                FileSpecification file = document.EmbeddedFiles[index];
                rows[index, 0] = file.Name;
                rows[index, 1] = file.Params.ModDate.ToString(ResourceStrings.GetString(-1934671089));
                // The size shown is the byte length of the file's contents, not a stored size
                // field.
                rows[index, 2] = FormatSize(file.Contents.Length);
            }
            return rows;
        }

        private static String FormatSize(Int64 size)
        {
            // The unit is chosen from the absolute value, so a negative size gets the same unit as
            // its positive value; the shifts below keep the sign.
            Int64 absolute = size < 0 ? -size : size;
            String suffix;
            Double value;
            // The thresholds are 2^60 down to 2^10, and each branch shifts by ten bits less than
            // its tier so that the later divide by 1024 scales by the full power; for example
            // 3,145,728 passes the 2^20 test, 3,145,728 >> 10 = 3072, and 3072 / 1024 = 3.
            if (absolute >= 1152921504606846976L)
            {
                suffix = ResourceStrings.GetString(-1934671049);
                value = size >> 50;
            }
            else if (absolute >= 1125899906842624L)
            {
                suffix = ResourceStrings.GetString(-1934671044);
                value = size >> 40;
            }
            else if (absolute >= 1099511627776L)
            {
                suffix = ResourceStrings.GetString(-1934671067);
                value = size >> 30;
            }
            else if (absolute >= 1073741824L)
            {
                suffix = ResourceStrings.GetString(-1934671662);
                value = size >> 20;
            }
            else if (absolute >= 1048576L)
            {
                suffix = ResourceStrings.GetString(-1934671653);
                value = size >> 10;
            }
            else if (absolute >= 1024L)
            {
                suffix = ResourceStrings.GetString(-1934671680);
                value = size;
            }
            else
            {
                // Values under 1024 are formatted as plain integers with no suffix.
                return size.ToString(ResourceStrings.GetString(-1934671671));
            }
            // The divide is done in Double, so a fraction remains (1536 / 1024 = 1.5); the shift
            // above has already dropped any bits below the ten kept here.
            value /= 1024;
            return value.ToString(ResourceStrings.GetString(-1934671625)) + suffix;
        }

        private static Document Reload(Document document)
        {
            // The document is saved before it is freed and disposed, and the stream is rewound to
            // 0 so the new Document reads it from the start.
            MemoryStream stream = new MemoryStream();
            document.Save(stream);
            document.FreeMemory();
            document.Dispose();
            stream.Position = 0;
            return new Document(stream);
        }

        private static MarginInfo CreateCellPadding()
        {
            return new MarginInfo()
            {
                Top = 1,
                Left = 3,
                Right = 3,
                Bottom = 1
            };
        }

        private static void FillTable(Table table, String[,] rows)
        {
            Int32 column, rowIndex, cellIndex, columnCount;
            Row header;
            DraneZo.Text.TextState headerState, rowState;
            Int32 rowCount = rows.GetLength(0);
            columnCount = rows.GetLength(1);
            header = table.Rows.Add();
            // The header row gets a background colour, and each of its cells gets its own 12-point
            // TextState.
            header.BackgroundColor = Color.FromArgb(198, 217, 241);
            for (column = 0; column < columnCount; column++)
            {
                headerState = new DraneZo.Text.TextState();
                headerState.FontSize = 12;
                header.Cells.Add(rows[0, column], headerState);
            }
            for (rowIndex = 1; rowIndex < rowCount; rowIndex++)
            {
                Row row = table.Rows.Add();
                // One TextState per data row is shared by every cell in that row.
                rowState = new DraneZo.Text.TextState();
                rowState.FontSize = 12;
                for (cellIndex = 0; cellIndex < columnCount; cellIndex++)
                {
                    row.Cells.Add(rows[rowIndex, cellIndex], rowState);
                }
            }
        }
    }
}
