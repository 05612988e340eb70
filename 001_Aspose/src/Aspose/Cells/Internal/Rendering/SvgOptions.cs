/*
 * Holds the settings for SVG output together with their defaults: CSS prefix, id, background
 * transparency, optimization, embedded image name, fitting to the viewport and the embedded font
 * type. CopyProperties copies each of the seven fields from another instance.
 */
namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>
    /// svg options
    /// </summary>
    internal class SvgOptions
    {
        /// <summary>
        /// Initializes a new instance of the SvgOptions class.
        /// </summary>
        internal SvgOptions()
        {

        }

        string mCssPrefix = "";
        /// <summary>
        /// css prefix.
        /// </summary>
        internal string CssPrefix
        {
            get
            {
                // A null or empty stored prefix is returned as "", so readers never receive null.
                if (string.IsNullOrEmpty(mCssPrefix))
                return "";
                return mCssPrefix;
            }
            set
            {

                mCssPrefix = value;
            }
        }
        /// <summary>
        /// Defaults to -1 until a caller sets it.
        /// </summary>
        int mId = -1;
        /// <summary>
        /// id attribute.
        /// </summary>
        internal int Id
        {
            get { return mId; }
            set { mId = value; }
        }

        bool mImageBackgroundTransparent = false;
        internal bool Transparent
        {
            get { return mImageBackgroundTransparent; }
            set { mImageBackgroundTransparent = value; }
        }

        bool mIsOptimized = false;
        /// <summary>
        /// optimized svg image or not.
        /// </summary>
        internal bool IsOptimized
        {
            get { return mIsOptimized; }
            set { mIsOptimized = value; }
        }

        string mEmbeddedImageName = "c:\\xpsEmbeded";

        internal string EmbeddedImageNameInSvg
        {
            get
            {
                return mEmbeddedImageName;
            }
            set
            {
                mEmbeddedImageName = value;
            }
        }

        bool mFitToViewPort = false;

        internal bool FitToViewPort
        {
            get { return mFitToViewPort; }
            set { mFitToViewPort = value; }
        }

        SvgEmbeddedFontTypeCore mEmbeddedFontType = SvgEmbeddedFontTypeCore.None;
        internal SvgEmbeddedFontTypeCore EmbeddedFontType
        {
            get { return mEmbeddedFontType; }
            set { mEmbeddedFontType = value; }
        }

        internal bool EmbeddingFont
        {
            // True whenever the enum's numeric value is nonzero, so this depends on how
            // SvgEmbeddedFontTypeCore numbers its members.
            get { return (int)mEmbeddedFontType != 0; }
        }

        /// <summary>
        /// Copies fields directly rather than through the properties, so a null CssPrefix stays
        /// null in the copy, although its getter still returns "". A new field must be added here
        /// too, or copies will keep its default.
        /// </summary>
        internal void CopyProperties(SvgOptions source)
        {
            mCssPrefix = source.mCssPrefix;
            mId = source.mId;
            mImageBackgroundTransparent = source.mImageBackgroundTransparent;
            mIsOptimized = source.mIsOptimized;
            mEmbeddedImageName = source.mEmbeddedImageName;
            mFitToViewPort = source.mFitToViewPort;
            mEmbeddedFontType = source.mEmbeddedFontType;
        }
    }
}
