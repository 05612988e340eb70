/*
 * Converts doc/docx, xls/xlsx, ppt/pptx, txt and pdf files to PDF, saves an image of the PDF's
 * first page beside the source, and prints a page range of a PDF. FileChange splits the source
 * path, picks a converter in ClassFileChange by extension, then renders page 1 of the resulting
 * PDF. PdfFilePrint renders the pages to bitmaps and stores them with the page range in
 * ClassFileChange's static fields before starting the print. The PrintPage handler then walks
 * those bitmaps, one page per call.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.IO;
using ZenbeMex;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using DraneZo;
using DraneZo.Devices;
using System.Diagnostics;
using Aspose.Slides;
using Aspose.Slides.Export;

namespace cs_com_class
{
    //转换为com组件的cs程序。
    //要转换的文件名
    //转换后的文件名

    [Guid("a83f8440-340f-45cf-b76c-4d2da0352590")]
    public interface ICSharpinterface
    {
        //以ICSharpinterface来对外访问。
        int FileChange(string frmFileName, string toFileName);
        int PdfFilePrint(string args, string printName, int printFrm, int printTo, int printCount);
    }

    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through ICSharpinterface,
    /// not through a generated class interface.
    /// </summary>
    [Guid("a83f8440-340f-45cf-b76c-4d2da0352591")]
    [ClassInterface(ClassInterfaceType.None)]
    public class CICSharpinterface : ICSharpinterface
    {
        //实现ICSharpinterface的CICSharpinterface类
        public CICSharpinterface()
        { }

        /// <summary>
        /// Returns the page count from the chosen converter, -1 for an empty source name, -2 for an
        /// unknown extension, or -5 when a text source cannot be read.
        /// </summary>
        public int FileChange(string frmFileName, string toFileName)
        {
            if (frmFileName.Length < 1) return (-1);
            string fileSrc = frmFileName;
            string fileSavePath = "";
            string fileSrcName = "";
            string fileDestName = "";
            string fileDest = "";
            string tType = "";
            int tInt = 0;
            // Example: "C:\docs\a.docx" gives fileSavePath "C:\docs\", fileSrcName "a.docx",
            // fileDestName "a" and tType "docx". With no backslash, tInt is -1, the path is empty
            // and the whole string is the name.
            tInt = fileSrc.LastIndexOf("\\");
            fileSavePath = fileSrc.Substring(0, tInt + 1);
            fileSrcName = fileSrc.Substring(tInt + 1);
            tInt = fileSrcName.LastIndexOf(".");
            // A name with no dot makes tInt -1 here, so it is treated as an unknown extension.
            if (tInt < 0) return (-2);
            fileDestName = fileSrcName.Substring(0, tInt);
            tType = fileSrcName.Substring(tInt + 1);

            // toFileName is later joined to the source folder, so it is treated as a file name
            // within that folder, not as a full path.
            if (toFileName.Length > 0)
                fileDest = toFileName;
            else
                fileDest = fileDestName + ".pdf";

            tType = tType.ToLower();
            if (tType.CompareTo("doc") == 0 || tType.CompareTo("docx") == 0)
                tInt = ClassFileChange.WordToPdf(fileSavePath, fileSrcName, fileDest);
            else if (tType.CompareTo("xls") == 0 || tType.CompareTo("xlsx") == 0)
                tInt = ClassFileChange.ExcelToPdf(fileSavePath, fileSrcName, fileDest);
            else if (tType.CompareTo("ppt") == 0 || tType.CompareTo("pptx") == 0)
                tInt = ClassFileChange.PPTToPdf(fileSavePath, fileSrcName, fileDest);
            else if (tType.CompareTo("txt") == 0)
                tInt = ClassFileChange.TxtToPdf(fileSavePath, fileSrcName, fileDest);
            else if (tType.CompareTo("pdf") == 0)
                tInt = ClassFileChange.PdfToPdf(fileSavePath, fileSrcName, fileDest);
            else
                return (-2);

            // A failed text read leaves no PDF, so the preview step is skipped.
            if (tInt == -5) return (-5);
            // The preview is read from the converted PDF and saved next to the source as a PNG
            // with the source's base name. For pdf input, PdfToPdf writes the source to the
            // target name when the two names differ.
            fileSrc = fileSavePath + fileDest;
            fileDest = fileSavePath + fileDestName + ".png";
            ClassFileChange.PdfSaveOnePage(fileSrc, fileDest);
            return tInt;
        }

        /// <summary>
        /// printFrm and printTo are 1-based page numbers, and printCount is how many passes over
        /// the range are printed. tInt stays 0, so the return value is always 0.
        /// </summary>
        public int PdfFilePrint(string args, string printName, int printFrm, int printTo, int printCount)
        {   
            //按pdf文件来打印，可选择起始页。
            int tInt = 0;
            DraneZo.Document pdfDocument = new DraneZo.Document(args);
	        ClassFileChange.printTotal = pdfDocument.Pages.Count;
	        // Turns the 1-based start page into a 0-based index into imgPrint.
	        ClassFileChange.printNum = printFrm - 1;
            ClassFileChange.printFrom = printFrm - 1;
            ClassFileChange.printPagesTotal = printCount;
            ClassFileChange.printPagesCount = 1;
	        // Example: a 10-page PDF with printFrm 2 and printTo 5 gives printTotal 5, so pages 1
	        // to 5 are rendered into indexes 0 to 4, and printing starts at index 1.
	        if(ClassFileChange.printTotal > printTo)
	            ClassFileChange.printTotal = printTo;

            // The extra slot is never filled, which is why the disposal loop below checks for
            // null.
            ClassFileChange.imgPrint = new System.Drawing.Image[ClassFileChange.printTotal + 1];
            for (int i = 0; i < ClassFileChange.printTotal; i++)
            {
                MemoryStream mstrFile = new MemoryStream();
                Resolution resolution = new Resolution(300);
                JpegDevice jpegDevice = new JpegDevice(resolution, 100);
                // DraneZo pages are numbered from 1, so index i holds page i+1.
                jpegDevice.Process(pdfDocument.Pages[i+1], mstrFile);
                System.Drawing.Image img = System.Drawing.Image.FromStream(mstrFile);

                // Copying into a new Bitmap detaches the image from the stream, so the stream can
                // be disposed while the bitmap lives on until printing ends.
                ClassFileChange.imgPrint[i] = new Bitmap(img);

                img.Dispose();
                mstrFile.Dispose();
            }
	        
            PrintDocument print = new PrintDocument();

            if (printName.Length > 0)
                print.PrinterSettings.PrinterName = printName;
            // The handler reads the static fields set above, so they must be filled before Print()
            // is called.
            print.PrintPage += new PrintPageEventHandler(ClassFileChange.docToPrint_PrintPage);
            print.Print(); 
            foreach (System.Drawing.Image printed in ClassFileChange.imgPrint)
                if (printed != null) printed.Dispose();
            return (tInt);
        }
    }

    class ClassFileChange
    {
        /// <summary>
        /// These static fields hold the state of a single print job, shared between PdfFilePrint
        /// and docToPrint_PrintPage.
        /// </summary>
        public static System.Drawing.Image[] imgPrint;
        public static int printNum = 0;
        public static int printFrom = 0;
        public static int printTotal = 0;
        public static int printPagesCount = 0;
        public static int printPagesTotal = 0;
        public static int WordToPdf(string filePath, string srcName, string destName)
        {
            ZenbeMex.Document doc_temp = new ZenbeMex.Document(filePath + srcName);
            string savePath_temp = filePath + destName;
            int pageCount = doc_temp.PageCount;
            doc_temp.Save(savePath_temp, ZenbeMex.SaveFormat.Pdf);
            return pageCount;
        }
        public static int ExcelToPdf(string filePath, string srcName, string destName)
        {
            string savePath_temp = filePath + destName;
            Workbook excelbook_temp = new Workbook(filePath + srcName);
            // The page count comes only from the active sheet, even though the whole workbook is
            // saved to PDF.
            int index_temp = excelbook_temp.Worksheets.ActiveSheetIndex;
            Worksheet sheet_temp = excelbook_temp.Worksheets[index_temp];
            Aspose.Cells.Rendering.ImageOrPrintOptions opts_temp1 = new Aspose.Cells.Rendering.ImageOrPrintOptions();
            opts_temp1.TiffCompression = Aspose.Cells.Rendering.TiffCompression.CompressionRle;
            Aspose.Cells.Rendering.SheetRender render_temp1 = new Aspose.Cells.Rendering.SheetRender(sheet_temp, opts_temp1);
            int pageCount = render_temp1.PageCount;
            excelbook_temp.Save(savePath_temp, Aspose.Cells.SaveFormat.Pdf);
            excelbook_temp.Dispose();
            return pageCount;
        }
        public static int PPTToPdf(string filePath, string srcName, string destName)
        {
            string savePath_temp = filePath + destName;
            Presentation ppt_temp = new Presentation(filePath + srcName);
            int pageCount = ppt_temp.Slides.Count;
            ppt_temp.Save(savePath_temp, Aspose.Slides.Export.SaveFormat.Pdf);
            ppt_temp.Dispose();
            return pageCount;
        }
        public static int TxtToPdf(string filePath, string srcName, string destName)
        {
            ZenbeMex.Document tmpWord = new ZenbeMex.Document();
            string savePath_temp = filePath + destName;
            DocumentBuilder build1_temp = new DocumentBuilder(tmpWord);
            string tmpString = null;
            StreamReader tmpStream;
            try
            {
                // Each line of the text becomes its own paragraph in a new blank document.
                using (tmpStream = new StreamReader(filePath + srcName))
                {
                    while ((tmpString = tmpStream.ReadLine()) != null)
                    {
                        build1_temp.Writeln(tmpString);
                    }
                }
            }
            catch (Exception)
            {
                // On any read failure, nothing is saved and FileChange receives -5.
                return (-5);
            }
            int pageCount = tmpWord.PageCount;
            build1_temp.Font.ClearFormatting();
            tmpWord.Save(savePath_temp, ZenbeMex.SaveFormat.Pdf);
            return pageCount;
        }
        public static int PdfToPdf(string filePath, string srcName, string destName)
        {
            DraneZo.Document pdfDocument = new DraneZo.Document(filePath + srcName);
            int pageCount = pdfDocument.Pages.Count;
            // The comparison ignores case, so when the target name matches the source, the file is
            // left as it is and only its page count is returned.
            if (string.Compare(srcName, destName, true) != 0)
                pdfDocument.Save(filePath + destName);
            pdfDocument.Dispose();
            return pageCount;
        }
        public static void PdfSaveOnePage(string fileSrc, string fileSave)
        {
            //把pdf的第一页存为图片
            DraneZo.Document pdfDocument = new DraneZo.Document(fileSrc);
            //分配内存
            MemoryStream mstrFile = new MemoryStream();
            Resolution resolution = new Resolution(100);
            JpegDevice jpegDevice = new JpegDevice(resolution, 50);
            // DraneZo numbers pages from 1, so this is the first page.
            jpegDevice.Process(pdfDocument.Pages[1], mstrFile);

            System.Drawing.Image imgPage = System.Drawing.Image.FromStream(mstrFile);
            imgPage.Save(fileSave);

            imgPage.Dispose();
            mstrFile.Dispose();
            pdfDocument.Dispose();
        }

        public static void docToPrint_PrintPage(object sender, PrintPageEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // printNum indexes the bitmap to print on this call; it moves forward after each page.
            System.Drawing.Image img = imgPrint[printNum];

            int x, y;
            System.Drawing.Rectangle m = e.MarginBounds;
            x = e.MarginBounds.X;
            y = e.MarginBounds.Y;

            int w, h;
            // Drawn at the page origin at a third of its pixel size, so the margin bounds read
            // above do not affect placement.
            w = img.Width / 3;
            h = img.Height / 3;
            e.Graphics.DrawImage(img, 0, 0, w, h);

            // Pages continue up to index printTotal-1. Example: from index 1 with printTotal 5,
            // indexes 1, 2, 3 and 4 print.
            if (printNum < printTotal - 1)
            {
                printNum++;
                e.HasMorePages = true;
            }
            else
            {
                // printPagesCount starts at 1, so a printCount of 2 rewinds to printFrom once and
                // prints the range twice, while a count of 0 or 1 prints it once.
                if (printPagesCount < printPagesTotal)
                {
                    printNum = printFrom;
                    printPagesCount++;
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                }
            }
        }
    }
}
