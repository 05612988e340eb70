using System;
using System.IO;
using System.Linq;
using Aspose.Report.Formatter.Excel.Tasks;
using Aspose.Report.RDL;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace AsposeReportFormatterExcelTasks.Tests
{
    /// <summary>Runs report files through the engine stand-in with the Excel formatter's tasks, then reads the .xls.</summary>
    public class ExcelTasksTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "rdl" + Guid.NewGuid().ToString("N"));

        public ExcelTasksTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } }

        string P(string name) => Path.Combine(dir, name);

        ISheet Run(string body, string output = "out.xls")
        {
            File.WriteAllText(P("report.xml"), "<report>" + body.Replace("$DIR", dir) + "</report>");
            var report = new Report(P("report.xml")) { Output = TextWriter.Null };
            report.LoadExtensions(typeof(ExcelItem).Assembly);
            report.Run();
            using (var fs = File.OpenRead(P(output)))
                return new HSSFWorkbook(fs).GetSheetAt(0);
        }

        static ICell At(ISheet s, int r, int c) => s.GetRow(r)?.GetCell(c);

        static bool Blank(ICell cell) => cell == null || cell.CellType == CellType.Blank;

        [Fact]
        public void ExcelReportWritesCellsDataBandFormulaAndNotices()
        {
            File.WriteAllText(P("data.csv"), "\"Name\",\"Qty\"\n\"apple\",\"3\"\n\"pear\",\"12\"\n");
            var s = Run(
                "<variable name='title' value='Fruit'/>" +
                "<action name='main'><excel filename='$DIR/out.xls'><sheet>" +
                "<cell left='0' top='0' text='${title}' datatype='string'><font name='Arial' bold='true'/></cell>" +
                "<dataregion left='0' top='1' datasource='$DIR/data.csv'/>" +
                "<reportband left='2' top='2' width='1' height='2' filledcontent=\"${'=B' + excel::get-row(0) + '*2'}\"/>" +
                "<pagebreak left='0' top='3' breakrows='true'/>" +
                "</sheet></excel></action>");
            Assert.Equal("Fruit", At(s, 0, 0).StringCellValue);
            Assert.True(s.Workbook.GetFontAt(At(s, 0, 0).CellStyle.FontIndex).IsBold);
            // Quotes are stripped; numbers are stored as numbers.
            Assert.Equal("apple", At(s, 2, 0).StringCellValue);
            Assert.Equal(12, At(s, 3, 1).NumericCellValue);
            Assert.Equal("B3*2", At(s, 2, 2).CellFormula);
            Assert.Equal("B4*2", At(s, 3, 2).CellFormula);
            Assert.Contains(2, s.RowBreaks);
            // No licence: the evaluation notice is written in column 8.
            Assert.StartsWith("Evaluation", At(s, 0, 8).StringCellValue);
        }

        [Theory]
        [InlineData(120)]
        [InlineData(121)]
        public void DataRegionPlacesEveryLineOnItsOwnRowAcrossBlocks(int lines)
        {
            File.WriteAllLines(P("data.csv"), Enumerable.Range(0, lines).Select(i => "\"v" + i + "\""));
            var s = Run("<excel filename='$DIR/out.xls'><sheet><dataregion left='0' top='1' autosize='false' datasource='$DIR/data.csv'/></sheet></excel>");
            Assert.True(Blank(At(s, 0, 0)));
            for (int i = 0; i < lines; i++)
                Assert.Equal("v" + i, At(s, i + 1, 0).StringCellValue);
        }

        [Fact]
        public void DataRegionKeepsAnEmptyField()
        {
            File.WriteAllText(P("data.csv"), "\"x\",,\"7\"\n");
            var s = Run("<excel filename='$DIR/out.xls'><sheet><dataregion left='0' top='0' autosize='false' datasource='$DIR/data.csv'/></sheet></excel>");
            Assert.Equal("x", At(s, 0, 0).StringCellValue);
            Assert.Equal(7, At(s, 0, 2).NumericCellValue);
        }

        [Fact]
        public void CellsImportsBlocksOfLinesWithoutGapsOrOverlap()
        {
            File.WriteAllLines(P("lines.txt"), Enumerable.Range(0, 150).Select(i => "a" + i + ",b" + i));
            var s = Run("<excel filename='$DIR/out.xls'><sheet><cells left='1' top='0' filename='$DIR/lines.txt'/></sheet></excel>");
            for (int i = 0; i < 150; i++)
            {
                Assert.Equal("a" + i, At(s, i, 1).StringCellValue);
                Assert.Equal("b" + i, At(s, i, 2).StringCellValue);
            }
        }

        [Fact]
        public void BandConditionFillsOnlyCellsWhereItHolds()
        {
            var s = Run("<excel filename='$DIR/out.xls'><sheet>" +
                        "<reportband left='0' top='0' width='1' height='4' datatype='number' filledcontent='${excel::get-row(0)}' " +
                        "ifcondition='${excel::get-row(0) &gt; 2}'><font name='Arial' italic='true'/></reportband>" +
                        "</sheet></excel>");
            Assert.True(Blank(At(s, 0, 0)));
            Assert.True(Blank(At(s, 1, 0)));
            Assert.Equal(3, At(s, 2, 0).NumericCellValue);
            Assert.Equal(4, At(s, 3, 0).NumericCellValue);
            Assert.True(s.Workbook.GetFontAt(At(s, 3, 0).CellStyle.FontIndex).IsItalic);
        }

        [Fact]
        public void BandInsertsColumnsOnceAfterEachFilledColumn()
        {
            var s = Run("<excel filename='$DIR/out.xls'><sheet>" +
                        "<reportband left='0' top='0' width='2' height='2' colsinserted='1' datatype='string' filledcontent='v'/>" +
                        "</sheet></excel>");
            foreach (int r in new[] { 0, 1 })
            {
                Assert.Equal("v", At(s, r, 0).StringCellValue);
                Assert.True(Blank(At(s, r, 1)));
                Assert.Equal("v", At(s, r, 2).StringCellValue);
                Assert.True(Blank(At(s, r, 3)));
            }
        }

        [Fact]
        public void EachSheetElementWritesItsOwnNamedSheet()
        {
            var book = Run("<excel filename='$DIR/out.xls'>" +
                           "<sheet tabname='A'><cell left='0' top='0' text='a' datatype='string'/></sheet>" +
                           "<sheet tabname='B' defaultcolwidth='20' defaultverttextalign='top'><cell left='1' top='1' text='b' datatype='string'/></sheet>" +
                           "</excel>").Workbook;
            ISheet a = book.GetSheetAt(0), b = book.GetSheetAt(1);
            Assert.Equal(new[] { "A", "B" }, new[] { a.SheetName, b.SheetName });
            Assert.Equal("a", At(a, 0, 0).StringCellValue);
            Assert.True(Blank(At(a, 1, 1)));
            Assert.Equal("b", At(b, 1, 1).StringCellValue);
            Assert.True(Blank(At(b, 0, 0)));
            Assert.Equal(20, b.DefaultColumnWidth);
            Assert.Equal(VerticalAlignment.Top, b.GetColumnStyle(3).VerticalAlignment);
        }

        [Fact]
        public void ItemOutsideAnExcelIsAReportError()
        {
            var ex = Assert.Throws<ReportException>(() => Run("<cell left='0' top='0' text='x' datatype='string'/>"));
            Assert.Contains("no root Excel", ex.Message);
        }
    }
}
