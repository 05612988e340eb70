/*
 * Keeps per-document tables that give each distinct font, image and bookmark a single XPS resource
 * name, and turns drawing values into the text forms used in XPS markup. XpsContextBase hands out
 * names through AddFont, AddImage and AddBookmark and caches converted image bytes and font
 * subsets, so repeated requests return the stored entry. Image names share one object counter, and
 * every resource name is prefixed with the folder alias given to the constructor. XpsConvertUtil
 * formats numbers with a fixed maximum of decimal digits and maps pen, cap and wrap settings to
 * XPS attribute words. Two constant classes hold content-type and relationship-type strings.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering.TrueType;
using System;
using System.Text;
using System.Collections;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>
	/// Derived classes supply the real output; WriteResources is the override point, and
	/// ImageResources and FontSubsets expose the collected tables to them.
	/// </summary>
	internal abstract class XpsContextBase
	{
        #region Fields
		/// <summary>
		/// Reused by AddCharsToFontSubset and cleared at the start of each call, so its contents
		/// matter only during that call.
		/// </summary>
		readonly StringBuilder mCharsFilter = new StringBuilder();

		/// <summary>
		/// Maps the crop-independent hash of converted image bytes to its XpsImage, so images with
		/// equal hashes share one resource.
		/// </summary>
		readonly Hashtable mImageResources      = new Hashtable();
		/// <summary>
		/// Keyed by the caller's array; Hashtable compares byte[] keys by reference, so an equal
		/// copy in a different array is converted again.
		/// </summary>
		readonly Hashtable mImageBytesConvertedToWpf = new Hashtable();
        /// <summary>
        /// Keyed by font resource name, so there is one subset per distinct font data array.
        /// </summary>
        readonly Hashtable mFontSubsets = new Hashtable();
		/// <summary>
		/// Keyed by the font's Data array (reference identity) and holds the generated resource
		/// name.
		/// </summary>
		readonly Hashtable mFontResources       = new Hashtable();

		readonly Hashtable mBookmarksMap        = new Hashtable();
        private DocumentInfo mInfo = new DocumentInfo();

		readonly string mResourcesFolderAlias;

		/// <summary>
		/// Starts at 0 and is post-incremented, so the first bookmark name is "bookmark_0".
		/// </summary>
		int mBookmarkNumber;
		/// <summary>
		/// Pre-incremented by GetNextObjectId, so the first id handed out is 1.
		/// </summary>
		int mLastObjectId;
		#endregion
		

		#region Constructors
		protected XpsContextBase(string resourcesFolderAlias)
		{
			mResourcesFolderAlias = resourcesFolderAlias;
		}
		#endregion
		
		#region Methods

		/// <summary>
		/// Gets the resource name of the font.
		/// </summary>		
		internal virtual string AddFont(TTFont font)
		{
			// The name is created and cached on first request, so repeated calls for the same font
			// data return the same string.
			string resourceName = GetFontResourceName(font);
			return resourceName;
		}

        /// <summary>
        /// Adds an image to the XPS page.
        /// </summary>
        /// <param name="imageBytes">image byte[]</param>
		internal  virtual  XpsImage AddImage(
			byte[] imageBytes
			)
		{
            // Conversion happens before hashing, so the cache lookup and the stored XpsImage both
            // use the converted bytes, not the caller's.
            imageBytes = GetWpfImageBytes(imageBytes);
            int hash = ImageCrop.GetHashCodeWithOutCrop(imageBytes);
			XpsImage image = (XpsImage)mImageResources[hash];
			if (image == null)
			{
                // Only the first image with a given hash gets a name and a new object id; for
                // example the first one becomes "image1" plus its format extension, with the alias
                // prefix.
                image = new XpsImage(GetImageResourceName(imageBytes), ImageHelper.GetImageSize(imageBytes), imageBytes);
                mImageResources[hash] = image;
			}
			return image;
		}

		/// <summary>
		/// Does nothing here; derived classes override it to write out the collected fonts and
		/// images.
		/// </summary>
		[JavaThrows(true)]
		internal virtual void  WriteResources()
		{
		}
        #endregion
        #region Methods (protected)

        /// <summary>
		/// Adds bookmark to Xps page.
		/// </summary>
		/// <param name="originalName">Bookmark name</param>
		/// <returns>XPS bookmark name</returns>
		internal string AddBookmark(
			string originalName //bookmarks names are converted to be compatible with XPS format.
			)
		{
			// Hashtable throws on a null key, so originalName must not be null.
			string bookmarkName = (string)mBookmarksMap[originalName];
            if (bookmarkName != null)
                return bookmarkName;
			
			// Names depend only on the order of first use: the first distinct name gets
			// "bookmark_0", the next "bookmark_1", and a repeated name gets back its earlier
			// result.
			bookmarkName = "bookmark_" + PalFormatter.IntToStr(this.mBookmarkNumber++);
			mBookmarksMap[originalName] = bookmarkName;
			return bookmarkName;
		}

        byte[] GetWpfImageBytes(byte[] imageBytes)
        {
            // The cache is keyed by the incoming array itself, so converting the same array
            // again reuses the stored result.
            byte[] bytes = (byte[])mImageBytesConvertedToWpf[imageBytes];
            if (bytes == null)
            {
                // Runs only when this exact array has not been seen; the result is stored for
                // later calls with the same array.
                bytes = XpsImageHelper.GetXpsImageBytes(imageBytes);
                mImageBytesConvertedToWpf[imageBytes] = bytes;
            }
            return bytes;
        }

		internal string AddCharsToFontSubset(
            TTFont font,
			string text
			)
		{
            TTFontSubset subset = GetFontSubset(font);

			// Clearing the shared builder keeps text from an earlier call out of the result.
			mCharsFilter.Length = 0;
			// Text is split into full code points first, so a surrogate pair is checked against
			// the font as one character.
			foreach (Int32Char character in Int32CharUtil.Instance.StringToInt32CharArray(text))
			{
				// Characters for which the subset reports a negative glyph index are dropped, so
				// the returned string holds only characters the font can map.
				if (subset.CharToGlyphIndex(character.CharCode) < 0)
					continue;

                // Converts the code point back to its UTF-16 form, which may be two chars, before
                // appending.
                string c = Int32CharUtil.Instance.Int32CharToInt16CharString(character.CharCode);
				mCharsFilter.Append(c);
			}
			return mCharsFilter.ToString();			
		}

        internal int CharToGlyphIndex(TTFont ttfont, int c)
        {
            // Uses the same cached subset as AddCharsToFontSubset, so both agree on which
            // characters have glyphs.
            return GetFontSubset(ttfont).CharToGlyphIndex(c);
        }

        TTFontSubset GetFontSubset(TTFont font)
        {
            // The subset cache is keyed by the resource name, so this also creates that name if
            // the font has none yet.
            string resourceName = GetFontResourceName(font);
            TTFontSubset subset = (TTFontSubset)mFontSubsets[resourceName];
            if (subset == null)
            {
                subset = new TTFontSubset(font, false, true);
                mFontSubsets[resourceName] = subset;
            }
            return subset;
        }

		/// <summary>
		/// Each call takes a new object id, so AddImage calls it only for an image whose hash is
		/// new.
		/// </summary>
		string GetImageResourceName(byte[] imageBytes)
		{
			// The detected format selects the file extension appended after the numbered name.
			var format = ImageHelper.GetImageType(imageBytes);
			var sb = new StringBuilder(16);
			sb.Append("image");
			sb.Append(PalFormatter.IntToStr(GetNextObjectId()));
			sb.Append(ImageHelper.ImageFormatToExtension(format));
			string name = sb.ToString();
			return PrependResourcesFolderAlias(name);
		}        
		string GetFontResourceName(TTFont font)
		{
			// The lookup is by the Data array reference; a different array with the same bytes
			// gets its own name.
			string resourceName = (string)mFontResources[font.Data];
			if (resourceName == null)
			{
                byte[] resourceNameIndex = new byte[16];
                MiscUtil.WriteUInt32ToByteArray(NetGetHashCode(font.FamilyName), resourceNameIndex, 0);
                MiscUtil.WriteUInt32ToByteArray((int)font.Style, resourceNameIndex, 4);
                // A fresh GUID is drawn for each new font data array, so font names differ from
                // one run to the next.
                Guid guid = Guid.NewGuid();
                string guidStr = guid.ToString("D");
                resourceName = PrependResourcesFolderAlias(guidStr + ".odttf");
                // Add throws on a duplicate key, but this line runs only after the lookup found no
                // entry.
                mFontResources.Add(font.Data, resourceName);
			}
			return resourceName;
		}

        /// <summary>
        /// Hashes a string four characters at a time into two running values and combines them at
        /// the end; overflow wraps, as the project's default unchecked arithmetic allows.
        /// </summary>
        static int NetGetHashCode(string str)
        {
            // Both running values start from the same seed.
            int hash1 = (5381 << 16) + 5381;
            int hash2 = hash1;

            int index = 0;
            // Each pass consumes up to four characters; missing ones past the end count as 0, and
            // an empty string skips the loop and returns the seed combination.
            for (int len = str.Length; len > 0; len -= 4)
            {
                int charNoIndex = str[index];
                int charNoIndexPlus1 = 0;
                if (len > 1)
                    charNoIndexPlus1 = str[index + 1];
                int charNoIndexPlus2 = 0;
                if (len > 2)
                    charNoIndexPlus2 = str[index + 2];
                int charNoIndexPlus3 = 0;
                if (len > 3)
                    charNoIndexPlus3 = str[index + 3];
                // Packs the second character into the high 16 bits and the first into the low 16
                // bits; for "ab" that is ('b' << 16) + 'a'.
                int char1 = charNoIndexPlus1;
                ulong uchar1 = (ulong)char1;
                uchar1 <<= 16;
                ulong uchar2 = (ulong)charNoIndex;
                ulong uc1 = uchar1 + uchar2;
                char1 = (int)uc1;

                // Packs the fourth and third characters the same way for the second running value.
                int char2 = charNoIndexPlus3;
                ulong uchar3 = (ulong)char2;
                uchar3 <<= 16;

                ulong uchar4 = (ulong)charNoIndexPlus2;
                ulong uc2 = uchar3 + uchar4;

                char2 = (int)uc2;

                hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ char1;
                // With two or fewer characters left, only the first running value is updated; for
                // "ab" the loop ends here and hash2 keeps its seed.
                if (len <= 2)
                    break;
                hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ char2;
                index += 4;
            }

            return (hash1 + (hash2 * 1566083941));
        }

		string PrependResourcesFolderAlias(string fileName)
		{
			// All resource names go through here, so the alias given to the constructor prefixes
			// every font and image name.
			return UriUtil.CombineHref(mResourcesFolderAlias, fileName);
		}

		int GetNextObjectId()
		{
			// Pre-increment makes ids start at 1 and never repeat within one context.
			return ++mLastObjectId;
		}
		#endregion
		
		#region Properties
		internal DocumentInfo Info
		{
            get { return mInfo; }
			set { mInfo = value; }
		}

        internal Hashtable FontSubsets
        {
            get { return mFontSubsets; }
        }
       
        protected Hashtable ImageResources
        {
            get { return mImageResources; }
        }
		#endregion
	}
    class XpsConvertUtil
    {
        private int mMaxDecDigits;
        /// <summary>
        /// The limit is passed to PalFormatter.DoubleToStr by every number formatter in this class.
        /// </summary>
        internal XpsConvertUtil(int maxDecDigits)
        {
            mMaxDecDigits = maxDecDigits;
        }

        #region Methods
        internal double PointsToXpsUnits(double val)
        {
            // The value is scaled by 96 before the points-to-inch conversion.
            return ConvertUtilCore.PointToInch(val*96);
        }

        internal string PointsToXpsUnitsString(double val)
        {
            return DoubleToString(PointsToXpsUnits(val));
        }

        internal string ColorToString(System.Drawing.Color color)
        {
            // ToArgb packs alpha, red, green and blue into one int, so the string puts alpha
            // first.
            return "#" + PalFormatter.IntToStrX8(color.ToArgb());
        }

        internal string MatrixTransformToString(System.Drawing.Drawing2D.Matrix matrix)
        {
            // Matrix.Elements returns six values, written here in order as a comma-separated list
            // with no spaces.
            var m = matrix.Elements;
            var sb = new StringBuilder(64);
            sb.Append(DoubleToString(m[0]));
            sb.Append(',');
            sb.Append(DoubleToString(m[1]));
            sb.Append(',');
            sb.Append(DoubleToString(m[2]));
            sb.Append(',');
            sb.Append(DoubleToString(m[3]));
            sb.Append(',');
            sb.Append(DoubleToString(m[4]));
            sb.Append(',');
            sb.Append(DoubleToString(m[5]));
            return sb.ToString();
        }

        internal string PointToString(System.Drawing.PointF point)
        {
            return DoubleToString(point.X) + "," + DoubleToString(point.Y);
        }

        internal string DoubleToString(double d)
        {
            return PalFormatter.DoubleToStr(d,mMaxDecDigits);
        }

        internal string LineJoinToSTLineJoin(System.Drawing.Drawing2D.LineJoin lineJoin)
        {
            // MiterClipped is written as Miter; any other value falls back to Bevel.
            switch (lineJoin)
            {
                case System.Drawing.Drawing2D.LineJoin.Bevel:
                    return "Bevel";
                case System.Drawing.Drawing2D.LineJoin.Miter:
                case System.Drawing.Drawing2D.LineJoin.MiterClipped:
                    return "Miter";
                case System.Drawing.Drawing2D.LineJoin.Round:
                    return "Round";
                default:
                    return "Bevel";
            }
        }

        internal string LineCapToSTLineCap(System.Drawing.Drawing2D.LineCap lineCap)
        {
            // Anchor styles map to the nearest plain cap, and NoAnchor, AnchorMask and Custom
            // become Flat; values not listed fall back to Square.
            switch (lineCap)
            {
                case System.Drawing.Drawing2D.LineCap.Flat:
                case System.Drawing.Drawing2D.LineCap.NoAnchor:
                case System.Drawing.Drawing2D.LineCap.DiamondAnchor:
                case System.Drawing.Drawing2D.LineCap.ArrowAnchor:
                case System.Drawing.Drawing2D.LineCap.AnchorMask:
                case System.Drawing.Drawing2D.LineCap.Custom:
                    return "Flat";
                case System.Drawing.Drawing2D.LineCap.Round:
                case System.Drawing.Drawing2D.LineCap.RoundAnchor:
                    return "Round";
                case System.Drawing.Drawing2D.LineCap.Square:
                case System.Drawing.Drawing2D.LineCap.SquareAnchor:
                    return "Square";
                case System.Drawing.Drawing2D.LineCap.Triangle:
                    return "Triangle";
                default:
                    return "Square";
            }
        }

        internal string DashCapToSTDashCap(System.Drawing.Drawing2D.DashCap dashCap)
        {
            // Values other than Flat, Round and Triangle fall back to Square.
            switch (dashCap)
            {
                case System.Drawing.Drawing2D.DashCap.Flat:
                    return "Flat";
                case System.Drawing.Drawing2D.DashCap.Round:
                    return "Round";
                case System.Drawing.Drawing2D.DashCap.Triangle:
                    return "Triangle";
                default:
                    return "Square";
            }
        }

        /// <summary>
        /// Writes entries separated by single spaces with no trailing space; an empty array gives
        /// an empty string, and dashPattern must not be null.
        /// </summary>
        internal string DashPatternToSTEvenArrayPos(float[] dashPattern)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < dashPattern.Length; i++)
            {
                result.Append(DoubleToString(dashPattern[i]));
                if (i < dashPattern.Length - 1)
                    result.Append(" ");
            }
            return result.ToString();
        }

        internal string WrapModeToTileMode(System.Drawing.Drawing2D.WrapMode mode)
        {
            // Clamp is written as None; the five WrapMode values are all listed, so the default
            // covers only undefined values.
            switch(mode)
            {
                case System.Drawing.Drawing2D.WrapMode.Clamp: return "None";
                case System.Drawing.Drawing2D.WrapMode.Tile: return "Tile";
                case System.Drawing.Drawing2D.WrapMode.TileFlipX: return "FlipX";
                case System.Drawing.Drawing2D.WrapMode.TileFlipY: return "FlipY";
                case System.Drawing.Drawing2D.WrapMode.TileFlipXY: return "FlipXY";
                default: return "None";
            }
        }
        #endregion

        #region Static members
        [JavaThrows(true)]
        internal static float[] GetDashArray(AsposePen pen, bool isCaps)
        {
            // The base pattern comes from the PDF writer, and AdjustDashPattern then changes that
            // array in place before it is returned.
            float[] dashPattern = PdfGraphicWriter.GetBaseDashArray(pen);

            AdjustDashPattern(pen, dashPattern, isCaps);
           
            return dashPattern;
        }

        /// <summary>
        /// With isCaps set, each even entry (a dash) is shortened by 1 and each odd entry (a gap)
        /// lengthened by 1, so each period keeps its total length; for example [3,2] becomes [2,3].
        /// Without isCaps the array is left as it was.
        /// </summary>
        static void AdjustDashPattern(AsposePen pen, float[] dashPattern, bool isCaps)
        {
            for (int i = 0; i < dashPattern.Length; i++)
            {
                if (MiscUtil.IsOdd(i))
                {
                    float val = dashPattern[i];
                    if (isCaps) val += 1;
                    dashPattern[i] = val;
                }
                else
                {
                    float val = dashPattern[i];
                    if (isCaps) val -= 1;
                    dashPattern[i] = val;
                }
            }
        }

        internal float[] GetDashArray(AsposePen pen)
        {
            // Adjustment applies when either line end has a Round or Square cap or when dashes
            // have round caps, since those caps extend each dash.
            bool isCapsRequired = pen.StartCap == System.Drawing.Drawing2D.LineCap.Round || pen.StartCap == System.Drawing.Drawing2D.LineCap.Square ||
                                  pen.EndCap == System.Drawing.Drawing2D.LineCap.Round || pen.EndCap == System.Drawing.Drawing2D.LineCap.Square;
            bool isDashCapsRequired = pen.DashCap == System.Drawing.Drawing2D.DashCap.Round;
            float[] dashPattern = GetDashArray(pen, isCapsRequired || isDashCapsRequired);
            // Entries that became zero or negative (a dash of 1 or less shortened by caps) are set to 0.01 so no entry
            // is exactly zero. For example, [1,1] becomes [0,2] and then [0.01,2].
            for (int i = 0; i < dashPattern.Length; i++ )
            {
                if (dashPattern[i] <= 0)
                {
                    dashPattern[i] = 0.01f; 
                }
            }
            return dashPattern;
        }
        #endregion
    }
    internal class XpsDocumentContentTypes
    {
        /// <summary>
        /// MIME content types for each kind of part in the XPS package.
        /// </summary>
        public const string
        CoreProperties = "application/vnd.openxmlformats-package.core-properties+xml",
        FixedDocument = "application/vnd.ms-package.xps-fixeddocument+xml",
        FixedDocumentSequence = "application/vnd.ms-package.xps-fixeddocumentsequence+xml",
        FixedPage = "application/vnd.ms-package.xps-fixedpage+xml",
        DiscardControl = "application/vnd.ms-package.xps-discard-control+xml",
        DocumentStructure = "application/vnd.ms-package.xps-documentstructure+xml",
        Font = "application/vnd.ms-opentype",
        IccProfile = "application/vnd.ms-color.iccprofile",
        JpegImage = "image/jpeg",
        ObfuscatedFont = "application/vnd.ms-package.obfuscated-opentype",
        PngImage = "image/png",
        PrintTicket = "application/vnd.ms-printing.printticket+xml",
        RemoteResourceDictionary = "application/vnd.ms-package.xps-resourcedictionary+xml",
        StoryFragments = "application/vnd.ms-package.xps-storyfragments+xml",
        TiffImage = "image/tiff",
        ThumbnailPart = "image/jpeg",
        WindowsMediaPhotoImage = "image/vnd.ms-photo";
    }

    class XpsDocumentRelationshipTypes
    {
        /// <summary>
        /// Relationship type URIs that link the parts of the XPS package.
        /// </summary>
        public const string
        CoreProperties = "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties",
        DigitalSignatureDefinitions = "http://schemas.microsoft.com/xps/2005/06/signature-definitions",
        DiscardControl = "http://schemas.microsoft.com/xps/2005/06/discard-control",
        DocumentStructure = "http://schemas.microsoft.com/xps/2005/06/documentstructure",
        PrintTicket = "http://schemas.microsoft.com/xps/2005/06/printticket",
        RequiredResource = "http://schemas.microsoft.com/xps/2005/06/required-resource",
        RestrictedFont = "http://schemas.microsoft.com/xps/2005/06/restricted-font",
        StartPart = "http://schemas.microsoft.com/xps/2005/06/fixedrepresentation",
        StoryFragments = "http://schemas.microsoft.com/xps/2005/06/storyfragments";
    }
}
