using System.Collections;

using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>
    /// Represents repository of resources
    /// Now support image resource only
    /// </summary>
    internal class PclResources
    {
        /// <summary>
        /// Maps a GenerateImageKey key to its stream. The indexer returns null for a missing key,
        /// which DrawImage reads as not yet cached.
        /// </summary>
        private Hashtable mImageTable = new Hashtable();

        internal PclResources()
        {
        }

        /// <summary>
        /// Get an image stream by image id and format size.
        /// Search in the cache
        /// </summary>
        /// <param name="picID">Image id</param>
        /// <param name="destWidth">The formatted image width</param>
        /// <param name="destHeight">The formatted image height</param>
        /// <returns>Pcl stream</returns>
        internal PclStream GetImage(string picID, float destWidth, float destHeight)
        {
            string imageKey = GenerateImageKey(picID, destWidth, destHeight);
            return (PclStream)mImageTable[imageKey];
        }

        /// <summary>
        /// Fetch an image stream by image id and format size.
        /// </summary>
        /// <param name="imageData">The image data bytes</param>
        /// <param name="picID">Image id</param>
        /// <param name="imageWidth">The image width</param>
        /// <param name="imageHeight">The image height</param>
        /// <param name="destWidth">The formatted image width</param>
        /// <param name="destHeight">The formatted image height</param>
        /// <returns>Pcl stream</returns>
        internal PclStream FetchImage(byte[] imageData, string picID, int imageWidth, int imageHeight, float destWidth, float destHeight)
        {
            // Names follow the table size: the first stream is X1, the second X2.
            PclStream pclStream = new PclStream("X" + PalFormatter.IntToStr(mImageTable.Count + 1));

            PclOperator pclColorSpaceOperator = new PclOperator(PclOperatorType.SetColorSpace, new System.Collections.Generic.List<PclAttribute>());
            pclColorSpaceOperator.AddAttribute(new PclAttribute(PclAttributeType.ColorSpace, PclColorSpaceAttrValueType.RGB));
            pclColorSpaceOperator.Write(pclStream);

            PclOperator pclBeginImageOperator = new PclOperator(PclOperatorType.BeginImage, new System.Collections.Generic.List<PclAttribute>());
            pclBeginImageOperator.AddAttribute(new PclAttribute(PclAttributeType.ColorMapping, PclColorMappingAttrValueType.DirectPixel));
            pclBeginImageOperator.AddAttribute(new PclAttribute(PclAttributeType.ColorDepth, PclColorDepthAttrValueType.EightBit));
            pclBeginImageOperator.AddAttribute(new PclAttribute(PclAttributeType.SourceWidth, imageWidth));
            pclBeginImageOperator.AddAttribute(new PclAttribute(PclAttributeType.SourceHeight, imageHeight));
            // The destination size is truncated to whole units.
            pclBeginImageOperator.AddAttribute(new PclAttribute(PclAttributeType.DestinationSize, new System.Drawing.Point((int)destWidth, (int)destHeight)));
            pclBeginImageOperator.Write(pclStream);

            PclOperator pclReadImageOperator = new PclOperator(PclOperatorType.ReadImage, new System.Collections.Generic.List<PclAttribute>());
            pclReadImageOperator.AddAttribute(new PclAttribute(PclAttributeType.CompressMode, PclCompressModeAttrValueType.JPEGCompression));
            pclReadImageOperator.AddAttribute(new PclAttribute(PclAttributeType.StartLine, 0));
            pclReadImageOperator.AddAttribute(new PclAttribute(PclAttributeType.BlockHeight, imageHeight));
            pclReadImageOperator.Write(pclStream);

            // The bytes are embedded unchanged under JPEG compression, so callers pass JPEG data.
            PclEmbeddedData imageStream = new PclEmbeddedData(imageData);
            imageStream.Write(pclStream);

            PclOperator pclEndImageOperator = new PclOperator(PclOperatorType.EndImage, null);
            pclEndImageOperator.Write(pclStream);

            // This replaces any stream already stored under the same key.
            string imageKey = GenerateImageKey(picID, destWidth, destHeight);
            mImageTable[imageKey] = pclStream;

            return pclStream;
        }

        /// <summary>
        /// Merge picture id and format size
        /// </summary>
        /// <param name="picID">Picture id</param>
        /// <param name="destWidth">The formatted image width</param>
        /// <param name="destHeight">The formatted image height</param>
        /// <returns>The image key</returns>
        private string GenerateImageKey(string picID, float destWidth, float destHeight)
        {
            // Sizes are truncated and appended with separators: "pic" at 120.7 x 80.2 gives
            // "pic_120x80".
            return picID + "_" + PalFormatter.IntToStr((int)destWidth) + "x" + PalFormatter.IntToStr((int)destHeight);
        }
    }
}
