/*
 * Read-only holder of an image's URI, size and encoded bytes, all set once by the constructor. The
 * byte array is stored and returned as the same reference, not copied.
 */
using System;

namespace Aspose.Cells.Internal.Rendering
{
    class XpsImage
    {
        readonly string mUri;
        readonly ImageSizeCore mSize;
        readonly byte[] mImageBytes;

        internal XpsImage( string uri, ImageSizeCore size, byte[] imageBytes )
        {
            mUri = uri;
            mSize = size;
            mImageBytes = imageBytes;
        }

        internal string Uri
        {
            get { return mUri; }
        }

        internal ImageSizeCore Size
        {
            get { return mSize; }
        }

        internal byte[] ImageBytes
        {
            get { return mImageBytes; }
        }
    }
}
