/*
 * Holds the settings for writing a PDF: metadata strings, text and image compression, JPEG
 * quality, font embedding and encoding, outline levels, compliance level, security, custom
 * properties and display flags. Most members are per-instance properties whose defaults are set
 * where the fields are declared. Their setters store values unchecked, except JpegQuality. The
 * hosting flag, the cache directory and the two filter maps are static and shared by every
 * instance. The static constructor fills the maps that turn a compression choice into a PDF filter
 * type, and read-only properties derive the PDF/A conformance facts from the single Compliance
 * value.
 */
using System;
using System.Collections;
using Aspose.Cells.Rendering.PdfSecurity;

namespace Aspose.Cells.Internal.Rendering
{
	internal class PdfOptions
	{
		/// <summary>
		/// All metadata strings start null until a caller assigns them.
		/// </summary>
		private string mPdfSubject;

		private string mPdfTitle;

		private string mPdfAuthor;

		private string mPdfCategroy;

		private string mPdfKeyWord;

		private string mPdfComments;

		private string mPdfCreatorTool;

		private string mPdfProducer;

		private Aspose.Cells.Rendering.PdfBookmarkEntry gBookmark = null;

		/// <summary>
		/// Static, so a value set through IsInHosting is seen by every PdfOptions instance.
		/// </summary>
		private static bool mIsInHosting;


		private int mOutlineLevels;

		private int mExpandOutlineLevels;

		private bool mIsShowHyperlinkRects;

		/// <summary>
		/// Lookup tables from the text compression setting and the image compression setting to the
		/// PDF filter type. They are filled once by the static constructor and shared by all
		/// instances.
		/// </summary>
		private static readonly Hashtable gCompressionFilterMap;
		private static readonly Hashtable gImageCompressionFilterMap;

		/// <summary>
		/// Defaults to plain PDF 1.7, so every PDF/A check below is false until Compliance is
		/// changed.
		/// </summary>
		private Aspose.Cells.Rendering.PdfCompliance mCompliance = Aspose.Cells.Rendering.PdfCompliance.Pdf17;

		private Aspose.Cells.Internal.Rendering.PdfSecurity.PdfSecurityHandler mSecurityHandler;

		private Aspose.Cells.Rendering.PdfSecurity.PdfSecurityOptions mSecurityOption = null;

		/// <summary>
		/// Static like the hosting flag, and read and written only through GetCacheDir and
		/// SetCacheDir.
		/// </summary>
		private static string mCacheDir;



		/// <summary>
		/// Stays -1 until a caller assigns DesiredImagePPI.
		/// </summary>
		private int mDesiredImagePPI = -1;

		private DateTime m_creatingDate;

		internal PdfOptions()
		{
		}

		/// <summary>
		/// A DateTime cannot be null, so this flag records whether CreatingDate holds a real value.
		/// Setting CreatingDate does not set the flag, so callers must update both.
		/// </summary>
		private bool m_isCreatingDateBeSet = false;

		/// <summary>
		/// Runs once before PdfOptions is first used, so both filter maps are complete before any
		/// instance can query them.
		/// </summary>
		static PdfOptions()
		{
			gCompressionFilterMap = new Hashtable();
			gImageCompressionFilterMap = new Hashtable();

			gCompressionFilterMap.Add(Aspose.Cells.Rendering.PdfCompressionCore.None, PdfFilterType.None);
			gCompressionFilterMap.Add(Aspose.Cells.Rendering.PdfCompressionCore.Rle, PdfFilterType.RunLengthDecode);
			gCompressionFilterMap.Add(Aspose.Cells.Rendering.PdfCompressionCore.Lzw, PdfFilterType.LZWDecode);
			gCompressionFilterMap.Add(Aspose.Cells.Rendering.PdfCompressionCore.Flate, PdfFilterType.FlateDecode);

			gImageCompressionFilterMap.Add(PdfImageCompressionCore.None, PdfFilterType.None);
			gImageCompressionFilterMap.Add(PdfImageCompressionCore.Rle, PdfFilterType.RunLengthDecode);
			gImageCompressionFilterMap.Add(PdfImageCompressionCore.Lzw, PdfFilterType.LZWDecode);
			gImageCompressionFilterMap.Add(PdfImageCompressionCore.Flate, PdfFilterType.FlateDecode);
			gImageCompressionFilterMap.Add(PdfImageCompressionCore.Jpeg, PdfFilterType.DCTDecode);

			// Both CCITT variants map to the same filter, so the filter type alone cannot tell
			// them apart.
			gImageCompressionFilterMap.Add(PdfImageCompressionCore.Ccitt3, PdfFilterType.CCITTFaxDecode);
			gImageCompressionFilterMap.Add(PdfImageCompressionCore.Ccitt4, PdfFilterType.CCITTFaxDecode);
		}

		public static bool IsInHosting
		{
			get
			{
				return mIsInHosting;
			}
			set
			{
				mIsInHosting = value;
			}
		}

		internal int OutlineLevels
		{
			get
			{
				return mOutlineLevels;
			}
			set
			{
				mOutlineLevels = value;
			}
		}

		internal int ExpandOutlineLevels
		{
			get
			{
				return mExpandOutlineLevels;
			}
			set
			{
				mExpandOutlineLevels = value;
			}
		}

		/// <summary>
		/// Flate by default, so GetFilterType returns FlateDecode unless Compression is changed.
		/// </summary>
		private Aspose.Cells.Rendering.PdfCompressionCore mCompression = Aspose.Cells.Rendering.PdfCompressionCore.Flate;

		internal Aspose.Cells.Rendering.PdfCompressionCore Compression
		{
			get
			{
				return mCompression;
			}
			set
			{
				mCompression = value;
			}
		}

		private PdfImageCompressionCore mImageCompression = PdfImageCompressionCore.Auto;

		internal PdfImageCompressionCore ImageCompression
		{
			get
			{
				return mImageCompression;
			}
			set
			{
				mImageCompression = value;
			}
		}

		private int mJpegQuality = 50;

		internal int JpegQuality
		{
			get
			{
				return mJpegQuality;
			}
			set
			{
				// Accepts 0 through 100 inclusive; anything else throws and leaves the previous
				// quality in place.
				if ((value < 0) || (value > 100))
					throw new System.ArgumentException("value");
				mJpegQuality = value;
			}
		}

		private bool mIsEmbedTrueTypeFonts = true;

		internal bool IsEmbedTrueTypeFonts
		{
			get
			{
				return mIsEmbedTrueTypeFonts;
			}
			set
			{
				mIsEmbedTrueTypeFonts = value;
			}
		}

		/// <summary>
		/// Looks up the current Compression; if that value was not added in the static constructor,
		/// the lookup yields null and the unboxing cast throws.
		/// </summary>
		internal PdfFilterType GetFilterType()
		{
			return (PdfFilterType)gCompressionFilterMap[mCompression];
		}

		/// <summary>
		/// Only the seven image kinds added in the static constructor resolve. Any other value,
		/// including the default Auto, finds no entry and the cast throws, so callers must turn
		/// Auto into a concrete kind first.
		/// </summary>
		internal PdfFilterType GetImageFilterType(PdfImageCompressionCore imageCompression)
		{
			return (PdfFilterType)gImageCompressionFilterMap[imageCompression];
		}

		/// <summary>
		/// PdfLinkAnnotation checks this flag; when it is false, link annotations get a zero-width
		/// border so their areas stay invisible.
		/// </summary>
		internal bool IsShowHyperlinkRects
		{
			get
			{
				return mIsShowHyperlinkRects;
			}
			set
			{
				mIsShowHyperlinkRects = value;
			}
		}

		internal Aspose.Cells.Rendering.PdfBookmarkEntry Bookmark
		{
			get
			{
				return gBookmark;
			}
			set
			{
				gBookmark = value;
			}
		}

		internal string PdfSuject
		{
			get
			{
				return mPdfSubject;
			}
			set
			{
				mPdfSubject = value;
			}
		}

		internal string PdfTitle
		{
			get
			{
				return mPdfTitle;
			}
			set
			{
				mPdfTitle = value;
			}
		}

		internal string PdfAuthor
		{
			get
			{
				return mPdfAuthor;
			}
			set
			{
				mPdfAuthor = value;
			}
		}

		internal string PdfCatagroy
		{
			get
			{
				return mPdfCategroy;
			}
			set
			{
				mPdfCategroy = value;
			}
		}

		internal string PdfKeywords
		{
			get
			{
				return mPdfKeyWord;
			}
			set
			{
				mPdfKeyWord = value;
			}
		}

		internal string PdfComments
		{
			get
			{
				return mPdfComments;
			}
			set
			{
				mPdfComments = value;
			}
		}

		internal string PdfCreatorTool
		{
			get
			{
				return mPdfCreatorTool;
			}
			set
			{
				mPdfCreatorTool = value;
			}
		}

		internal string PdfProducer
		{
			get
			{
				return mPdfProducer;
			}
			set
			{
				mPdfProducer = value;
			}
		}

		internal Aspose.Cells.Rendering.PdfCompliance Compliance
		{
			get
			{
				return mCompliance;
			}
			set
			{
				mCompliance = value;
			}
		}

		/// <summary>
		/// The handler and SecurityOptions are stored independently; setting one does not fill in
		/// the other.
		/// </summary>
		internal Aspose.Cells.Internal.Rendering.PdfSecurity.PdfSecurityHandler SecurityHandler
		{
			get
			{
				return mSecurityHandler;
			}
			set
			{
				mSecurityHandler = value;
			}
		}

		internal Aspose.Cells.Rendering.PdfSecurity.PdfSecurityOptions SecurityOptions
		{
			get
			{
				return mSecurityOption;
			}
			set
			{
				mSecurityOption = value;
			}
		}

		internal static string GetCacheDir()
		{
			return mCacheDir;
		}

		internal static void SetCacheDir(string cache)
		{
			mCacheDir = cache;
		}

		internal int DesiredImagePPI
		{
			get
			{
				return mDesiredImagePPI;
			}
			set
			{
				mDesiredImagePPI = value;
			}
		}

		internal DateTime CreatingDate
		{
			get
			{
				return m_creatingDate;
			}
			set
			{
				m_creatingDate = value;
			}
		}

		internal bool IsCreatingDateBeSet
		{
			get
			{
				return m_isCreatingDateBeSet;
			}
			set
			{
				m_isCreatingDateBeSet = value;
			}
		}

        /// <summary>
        /// Each level check compares the single Compliance value against a fixed set, and the sets
        /// do not overlap, so at most one of the three is true.
        /// </summary>
        internal bool IsPdfA1Compliance
        {
            get
            {
                if (mCompliance == Aspose.Cells.Rendering.PdfCompliance.PdfA1b ||
                    mCompliance == Aspose.Cells.Rendering.PdfCompliance.PdfA1a)
                    return true;
                return false;
            }
        }

        internal bool IsPdfA2Compliance
        {
            get
            {
                if (mCompliance == Aspose.Cells.Rendering.PdfCompliance.PdfA2b ||
                    mCompliance == Aspose.Cells.Rendering.PdfCompliance.PdfA2u ||
                    mCompliance == Aspose.Cells.Rendering.PdfCompliance.PdfA2a)
                    return true;
                return false;
            }
        }

        internal bool IsPdfA3Compliance
        {
            get
            {
                if (mCompliance == Aspose.Cells.Rendering.PdfCompliance.PdfA3b ||
                    mCompliance == Aspose.Cells.Rendering.PdfCompliance.PdfA3u ||
                    mCompliance == Aspose.Cells.Rendering.PdfCompliance.PdfA3a)
                    return true;
                return false;
            }
        }

		/// <summary>
		/// True for any of the eight PDF/A values covered by the three level checks above.
		/// </summary>
		internal bool IsPdfACompliance
		{
			get
			{
				if (IsPdfA1Compliance||IsPdfA2Compliance||IsPdfA3Compliance)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Only the 2u and 3u values count, since no PDF/A-1 u value is checked.
		/// </summary>
		internal bool IsPdfAuCompliance
		{
			get
			{
				if (mCompliance == Aspose.Cells.Rendering.PdfCompliance.PdfA2u ||
					mCompliance == Aspose.Cells.Rendering.PdfCompliance.PdfA3u)
					return true;
				return false;
			}
		}

		internal bool IsPdfAaCompliance
		{
			get
			{
				if (mCompliance == Aspose.Cells.Rendering.PdfCompliance.PdfA1a ||
					mCompliance == Aspose.Cells.Rendering.PdfCompliance.PdfA2a ||
					mCompliance == Aspose.Cells.Rendering.PdfCompliance.PdfA3a)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Any a-level compliance forces structure export even when ExportDocumentStructure is
		/// false; e.g. Compliance PdfA2a with the flag off still returns true.
		/// </summary>
		internal bool IsNeedExportDocumentStructure
		{
			get
			{
				if (mExportDocumentStructure|| IsPdfAaCompliance)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Defaults to Standard and, like the other enum settings here, is stored without
		/// validation.
		/// </summary>
		private Aspose.Cells.Rendering.PdfOptimizationType mPdfOptimizationType = Aspose.Cells.Rendering.PdfOptimizationType.Standard;
		internal Aspose.Cells.Rendering.PdfOptimizationType PdfOptimizationType
		{
			get
			{
				return mPdfOptimizationType;
			}
			set
			{
				mPdfOptimizationType = value;
			}
		}

		private Aspose.Cells.Rendering.PdfCustomPropertiesExport mPdfCustomPropertiesExport = Aspose.Cells.Rendering.PdfCustomPropertiesExport.None;
		internal Aspose.Cells.Rendering.PdfCustomPropertiesExport PdfCustomPropertiesExport
		{
			get
			{
				return mPdfCustomPropertiesExport;
			}
			set
			{
				mPdfCustomPropertiesExport = value;
			}
		}

		private bool mExportDocumentStructure;

		internal bool ExportDocumentStructure
		{
			get
			{
				return mExportDocumentStructure;
			}
			set
			{
				mExportDocumentStructure = value;
			}
		}

		/// <summary>
		/// Null until assigned, so readers must check it before use.
		/// </summary>
		private Hashtable mCustomProperties = null;

		internal Hashtable CustomProperties
		{
			get
			{
				return mCustomProperties;
			}
			set
			{
				mCustomProperties = value;
			}
		}

		private bool mDisplayDocTitle = false;

		internal bool DisplayDocTitle
		{
			get
			{
				return mDisplayDocTitle;
			}
			set
			{
				mDisplayDocTitle = value;
			}
		}

		private Aspose.Cells.Rendering.PdfFontEncoding mFontEncoding = Aspose.Cells.Rendering.PdfFontEncoding.Identity;

		internal Aspose.Cells.Rendering.PdfFontEncoding FontEncoding
		{
			get
			{
				return mFontEncoding;
			}
			set
			{
				mFontEncoding = value;
			}
		}
	}
}
