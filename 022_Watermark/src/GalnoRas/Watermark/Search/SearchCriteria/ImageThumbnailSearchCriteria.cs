/*
 * Compares images by turning both the sample and each candidate into a BinaryImageGrid of
 * ThumbnailSize and testing whether the cal distance between them is below MaxDifference. The
 * sample grid is built once from OpenImageData and reused until ThumbnailSize changes.
 */
using GalnoRas.Watermark.Contents.Image;
using System.IO;

namespace GalnoRas.Watermark.Search.SearchCriteria
{
    public class ImageThumbnailSearchCriteria : ImageSearchCriteria
    {
        private BinaryImageGrid m_sampleThumbnail;

        private byte m_thumbnailSize = 32;

        public ImageThumbnailSearchCriteria(string filePath) : base(filePath)
        {
        }

        public ImageThumbnailSearchCriteria(Stream stream) : base(stream)
        {
        }

        public byte ThumbnailSize
        {
            get
            {
                return m_thumbnailSize;
            }

            set
            {
                ArgumentChecker.bzh(StringLookup.aix(1145195239), (double)value, 8d);
                m_thumbnailSize = value;
                // The base class keeps its accepted and rejected lists, so verdicts already cached
                // at the old size stay in force until ResetCaches.
                m_sampleThumbnail = null;
            }
        }

        /// <summary>
        /// Built from ThumbnailSize at first use. Setting ThumbnailSize discards it, so it is
        /// rebuilt at the new size on next use.
        /// </summary>
        private BinaryImageGrid GetSampleThumbnail()
        {
            if (m_sampleThumbnail == null)
            {
                using (ImageSource imageData = OpenImageData())
                {
                    m_sampleThumbnail = new BinaryImageGrid(imageData.dnj(), ThumbnailSize);
                }
            }

            return m_sampleThumbnail;
        }

        internal override bool MatchesImageData(ImageSource imageData)
        {
            // The candidate grid must use the same size as the sample grid for the two to be
            // compared.
            BinaryImageGrid thumbnail = new BinaryImageGrid(imageData.dnj(), ThumbnailSize);
            // The test is strict: with MaxDifference 0.2, a distance of exactly 0.2 does not
            // match, while 0.19 does.
            return GetSampleThumbnail().cal(thumbnail) < MaxDifference;
        }
    }
}
