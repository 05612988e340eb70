/*
 * Decides whether a candidate watermark's image resembles a sample image, leaving the actual
 * comparison to subclasses through MatchesImageData. Matches turns the candidate's bytes into an
 * ImageSource and asks the subclass. It remembers each verdict per WatermarkableImage in an
 * accepted list and a rejected list, so repeated searches over the same image skip decoding.
 * OpenImageData gives subclasses the sample, read from m_sampleStream when set and otherwise from
 * the file path. Cached verdicts do not follow later changes to MaxDifference or subclass settings
 * until ResetCaches is called.
 */
using GalnoRas.Watermark.Contents.Image;
using System;
using System.Collections.Generic;
using System.Text;

namespace GalnoRas.Watermark.Search.SearchCriteria
{
    public abstract partial class ImageSearchCriteria : SearchCriteria
    {
        private readonly string _filePath;
        private double m_maxDifference;
        private readonly StreamHolder m_sampleStream;

        /// <summary>
        /// Lookups use List.Contains, so an image counts as seen when Equals finds it, and lookup
        /// time grows linearly with the number of cached images.
        /// </summary>
        private List<WatermarkableImage> m_AcceptedImages = new List<WatermarkableImage>();
        private List<WatermarkableImage> m_NotAcceptedImages = new List<WatermarkableImage>();

        protected ImageSearchCriteria(string filePath)
        {
            ArgumentChecker.dtn(StringLookup.aix(1145197764), filePath);
            _filePath = filePath;
            // Sets MaxDifference to 0.2 without going through the property setter's check.
            SetDefaultProperties();
        }

        public double MaxDifference
        {
            get
            {
                return m_maxDifference;
            }

            set
            {
                ArgumentChecker.bzg(StringLookup.aix(1145195239), value, 0d, 1d);
                m_maxDifference = value;
            }
        }

        internal abstract bool MatchesImageData(ImageSource imageData);

        internal override bool Matches(PossibleWatermark value)
        {
            // A candidate without an image never matches and is never cached.
            if (value.GetWatermarkableImage() != null)
            {
                if (m_AcceptedImages.Contains(value.GetWatermarkableImage()))
                {
                    return true;
                }

                if (m_NotAcceptedImages.Contains(value.GetWatermarkableImage()))
                {
                    return false;
                }

                using (ImageSource imageData = new ImageSource(value.GetWatermarkableImage().GetBytes()))
                {
                    // When dnj() returns null the image goes into neither list, so the same image
                    // is decoded again on every later call.
                    if (imageData.dnj() != null)
                    {
                        if (MatchesImageData(imageData))
                        {
                            m_AcceptedImages.Add(value.GetWatermarkableImage());
                            return true;
                        }

                        m_NotAcceptedImages.Add(value.GetWatermarkableImage());
                    }
                }
            }

            return false;
        }

        internal ImageSource OpenImageData()
        {
            ImageSource imageData;
            if (m_sampleStream != null)
            {
                // dtr() runs before every read, so each call starts from the same stream state;
                // the order matters for calls after the first.
                m_sampleStream.dtr();
                imageData = new ImageSource(m_sampleStream.dto());
            }
            else
            {
                imageData = new ImageSource(_filePath);
            }

            // The failed ImageSource is disposed before throwing, so callers only ever receive
            // usable image data and must dispose it.
            if (imageData.dnj() == null)
            {
                imageData.Dispose();
                throw new InvalidOperationException(StringLookup.aix(1145186136));
            }

            return imageData;
        }

        internal override void Accept(CriteriaVisitor visitor)
        {
            visitor.__nd095348469555dec600ad411(this);
        }

        internal void ResetCaches()
        {
            // Fresh lists replace the old ones, so any list reference held elsewhere keeps its old
            // contents.
            m_AcceptedImages = new List<WatermarkableImage>();
            m_NotAcceptedImages = new List<WatermarkableImage>();
        }

        private void SetDefaultProperties()
        {
            m_maxDifference = 0.2;
        }
    }
}
