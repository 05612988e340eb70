// Stand-in for the word-processing library "ZenbeMex": load and save option classes. The values
// the conversions can honour are passed on (page choice, resolution, scale, JPEG quality, PDF/A-1b); the
// others are kept as set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenbeMex.Saving
{
    public enum PdfCompliance
    {
        Pdf17 = 0,
        PdfA1b = 2,
        Pdf15 = 5,
    }

    public enum PdfFontEmbeddingMode
    {
        EmbedAll = 0,
        EmbedNonstandard = 1,
        EmbedNone = 2,
    }

    public enum PdfImageCompression
    {
        Auto = 0,
        Jpeg = 1,
    }

    public enum PdfTextCompression
    {
        None = 0,
        Flate = 1,
    }

    public abstract class SaveOptions
    {
        public abstract ZenbeMex.SaveFormat SaveFormat { get; set; }
        public bool PrettyFormat { get; set; }
    }

    public class PdfSaveOptions : SaveOptions
    {
        ZenbeMex.SaveFormat _format = ZenbeMex.SaveFormat.Pdf;

        public override ZenbeMex.SaveFormat SaveFormat
        {
            get { return _format; }
            set
            {
                if (value != ZenbeMex.SaveFormat.Pdf) throw new ArgumentException("PdfSaveOptions saves PDF only.");
                _format = value;
            }
        }

        public bool EmbedStandardWindowsFonts { get; set; }
        public int JpegQuality { get; set; } = 100;
        public PdfCompliance Compliance { get; set; }
        public bool CreateNoteHyperlinks { get; set; }
        public bool ExportDocumentStructure { get; set; }
        public PdfFontEmbeddingMode FontEmbeddingMode { get; set; }
        public PdfImageCompression ImageCompression { get; set; }
        public PdfTextCompression TextCompression { get; set; } = PdfTextCompression.Flate;
    }

    /// <summary>Pages chosen by zero-based index.</summary>
    public class PageSet
    {
        internal readonly int[] Pages;

        public PageSet(params int[] pages)
        {
            Pages = pages;
        }
    }

    public class ImageSaveOptions : SaveOptions
    {
        ZenbeMex.SaveFormat _format;

        public ImageSaveOptions(ZenbeMex.SaveFormat saveFormat)
        {
            SaveFormat = saveFormat;
            Resolution = 96f;
            Scale = 1f;
            JpegQuality = 95;
        }

        public override ZenbeMex.SaveFormat SaveFormat
        {
            get { return _format; }
            set
            {
                switch (value)
                {
                    case ZenbeMex.SaveFormat.Bmp:
                    case ZenbeMex.SaveFormat.Jpeg:
                    case ZenbeMex.SaveFormat.Png:
                    case ZenbeMex.SaveFormat.Gif:
                    case ZenbeMex.SaveFormat.Tiff:
                    case ZenbeMex.SaveFormat.Emf:
                        _format = value;
                        break;
                    default:
                        throw new ArgumentException("ImageSaveOptions saves images only.");
                }
            }
        }

        public PageSet PageSet { get; set; }

        /// <summary>The page to save, zero-based (the same as a page set of one page).</summary>
        public int PageIndex
        {
            get { return PageSet == null || PageSet.Pages.Length == 0 ? 0 : PageSet.Pages[0]; }
            set { PageSet = new PageSet(value); }
        }

        /// <summary>Dots per inch.</summary>
        public float Resolution { get; set; }
        public float Scale { get; set; }
        public int JpegQuality { get; set; }
        public bool UseHighQualityRendering { get; set; }
        public bool UseAntiAliasing { get; set; }

        internal List<int> SelectedPages(int pageCount)
        {
            if (PageSet == null) return pageCount > 0 ? new List<int> { 0 } : new List<int>();
            return PageSet.Pages.Where(p => p >= 0 && p < pageCount).ToList();
        }
    }
}

namespace ZenbeMex.Settings
{
    public enum MsWordVersion
    {
        Word2000 = 0,
        Word2002 = 1,
        Word2003 = 2,
        Word2007 = 3,
        Word2010 = 4,
        Word2013 = 5,
        Word2016 = 6,
        Word2019 = 7,
    }
}

namespace ZenbeMex.Loading
{
    public enum ResourceLoadingAction
    {
        Default = 0,
        Skip = 1,
        UserProvided = 2,
    }

    public enum ResourceType
    {
        Image = 0,
        CssStyleSheet = 1,
        Document = 2,
    }

    public class ResourceLoadingArgs
    {
        public ResourceType ResourceType { get; internal set; }
        public string OriginalUri { get; internal set; }
    }

    public interface IResourceLoadingCallback
    {
        ResourceLoadingAction ResourceLoading(ResourceLoadingArgs args);
    }

    // The load options stand under this one name only: a second ZenbeMex.LoadOptions would make
    // "LoadOptions" ambiguous for callers importing both ZenbeMex and ZenbeMex.Loading (035), so
    // callers naming ZenbeMex.LoadOptions (034) are pointed here.
    public class LoadOptions
    {
        public LoadOptions()
        {
        }

        public ZenbeMex.LoadFormat LoadFormat { get; set; }
        public IResourceLoadingCallback ResourceLoadingCallback { get; set; }
        public ZenbeMex.Settings.MsWordVersion MswVersion { get; set; } = ZenbeMex.Settings.MsWordVersion.Word2019;
    }
}
