// Stand-in for the spreadsheet library "Aspose.Cells": rendering a sheet to images. The sheet is
// printed to PDF by LibreOffice headless (honouring the print area and the fit-to-page choices) and
// the pages are turned into pictures by poppler-utils' pdftoppm.
using System;
using System.Drawing;
using System.IO;
using OfficeStandIn;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Holds the options, page callback types and a page renderer for sheet images; SheetRender
    /// prints its sheet once to a PDF in its own temporary folder, caches the page count, and turns
    /// a requested page into a bitmap at the horizontal resolution.
    /// </summary>
    public enum TiffCompression
    {
        CompressionNone = 1,
        CompressionRle = 2,
        CompressionCCITT3 = 3,
        CompressionCCITT4 = 4,
        CompressionLZW = 5,
    }

    public enum PdfOptimizationType
    {
        Standard = 0,
        MinimumSize = 1,
    }

    public class PageStartSavingArgs
    {
        internal PageStartSavingArgs(int pageIndex, int pageCount)
        {
            PageIndex = pageIndex;
            PageCount = pageCount;
        }

        public int PageIndex { get; private set; }
        public int PageCount { get; private set; }
    }

    public class PageEndSavingArgs
    {
        internal PageEndSavingArgs(int pageIndex, int pageCount)
        {
            PageIndex = pageIndex;
            PageCount = pageCount;
            HasMorePages = true;
        }

        public int PageIndex { get; private set; }
        public int PageCount { get; private set; }
        public bool HasMorePages { get; set; }
    }

    public interface IPageSavingCallback
    {
        void PageStartSaving(PageStartSavingArgs args);
        void PageEndSaving(PageEndSavingArgs args);
    }

    public class ImageOrPrintOptions
    {
        public ImageOrPrintOptions()
        {
            ImageType = Drawing.ImageType.Png;
            HorizontalResolution = 96;
            VerticalResolution = 96;
            Quality = 100;
            OutputBlankPageWhenNothingToPrint = true;
        }

        public Drawing.ImageType ImageType { get; set; }
        public int Quality { get; set; }
        public bool OnePagePerSheet { get; set; }
        public bool AllColumnsInOnePagePerSheet { get; set; }
        public bool OnlyArea { get; set; }
        public int HorizontalResolution { get; set; }
        public int VerticalResolution { get; set; }
        public bool CheckWorkbookDefaultFont { get; set; }
        public bool OutputBlankPageWhenNothingToPrint { get; set; }
        /// <summary>
        /// Transparent, like OnlyArea, CheckWorkbookDefaultFont and TiffCompression, is stored but
        /// never read in this stub, whereas Aspose.Cells applies it when rendering.
        /// </summary>
        public bool Transparent { get; set; }
        public TiffCompression TiffCompression { get; set; }
    }

    /// <summary>Renders the pages of one sheet.</summary>
    public class SheetRender : IDisposable
    {
        readonly Worksheet _sheet;
        readonly ImageOrPrintOptions _options;
        readonly string _dir;
        string _pdf;
        int _pageCount = -1;

        public SheetRender(Worksheet worksheet, ImageOrPrintOptions options)
        {
            _sheet = worksheet;
            _options = options ?? new ImageOrPrintOptions();
            _dir = OfficeTools.NewTempDir();
        }

        ~SheetRender()
        {
            OfficeTools.DeleteDir(_dir);
        }

        public void Dispose()
        {
            OfficeTools.DeleteDir(_dir);
            GC.SuppressFinalize(this);
        }

        string Pdf()
        {
            if (_pdf == null)
            {
                _pdf = _sheet.Book.RenderPdf(_dir, new[] { _sheet.Index }, _options.OnePagePerSheet, _options.AllColumnsInOnePagePerSheet);
                _pageCount = OfficeTools.PdfPageCount(_pdf);
                if (_pageCount > 0 && !_options.OutputBlankPageWhenNothingToPrint && _sheet.Sheet.PhysicalNumberOfRows == 0)
                    _pageCount = 0;
            }
            return _pdf;
        }

        public int PageCount
        {
            get
            {
                Pdf();
                return _pageCount;
            }
        }

        public Bitmap ToImage(int pageIndex)
        {
            string pdf = Pdf();
            if (pageIndex < 0 || pageIndex >= _pageCount)
                throw new ArgumentOutOfRangeException("pageIndex", "The sheet has no page " + pageIndex + ".");
            // Only HorizontalResolution is passed, so VerticalResolution is ignored in this stub,
            // unlike Aspose.Cells, which uses both.
            return OfficeTools.RenderPdfPage(pdf, pageIndex + 1, _options.HorizontalResolution);
        }

        public void ToImage(int pageIndex, string fileName)
        {
            using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                ToImage(pageIndex, fs);
        }

        public void ToImage(int pageIndex, Stream stream)
        {
            using (var bmp = ToImage(pageIndex))
                OfficeTools.SaveBitmap(bmp, stream, FormatName(_options.ImageType), _options.Quality);
        }

        static string FormatName(Drawing.ImageType t)
        {
            switch (t)
            {
                case Drawing.ImageType.Bmp: return "bmp";
                case Drawing.ImageType.Gif: return "gif";
                case Drawing.ImageType.Jpeg: return "jpeg";
                case Drawing.ImageType.Tiff: return "tiff";
                case Drawing.ImageType.Emf: return "emf";
                case Drawing.ImageType.Wmf: return "wmf";
                default: return "png";
            }
        }
    }
}
