using GalnoRas.Watermark.Contents.Image;
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.SearchCriteria;

namespace GalnoRas.Watermark.Contents
{
    /// <summary>
    /// Abstract class which represents a unit (several files which are grouped)
    /// </summary>
    public abstract class ContentPart
    {
        /// <summary>
        /// The list this part belongs to. It is set separately from parent and may be null.
        /// </summary>
        private IPageList<ContentPart> containerParent;
        private ContentPart parent;
        private ContentContext2 openStream;

        /// <summary>
        /// Content passes a null parent, so it is the root where the GetParent chain ends.
        /// </summary>
        internal ContentPart(ContentPart parent, ContentContext2 originalStream)
        {
            this.SetParent(parent);
            this.SetProcessor(originalStream);
        }

        internal IPageList<ContentPart> GetContainer()
        {
            return this.containerParent;
        }

        internal void SetContainer(IPageList<ContentPart> containerParent)
        {
            this.containerParent = containerParent;
        }

        internal virtual bool IsSearchable()
        {
            return true;
        }

        internal ContentPart GetParent()
        {
            return this.parent;
        }

        internal void SetParent(ContentPart parent)
        {
            this.parent = parent;
        }

        internal ContentContext2 GetProcessor() => this.openStream;

        private void SetProcessor(ContentContext2 openStream)
        {
            this.openStream = openStream;
        }

        /// <summary>
        /// Returns a collection of images that are searched in this content part.
        /// Images can be selected using the specified search criteria.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>A collection of possible watermarks.</returns>
        public WatermarkableImageCollection FindImages(ImageSearchCriteria searchCriteria)
        {
            PossibleWatermark possibleWatermark;

            // A null criteria searches for every image.
            PossibleWatermarkCollection foundCollection = searchCriteria != null
                ? Search(searchCriteria)
                : Search(new IsImageSearchCriteria());

            WatermarkableImageCollection watermarkableImages = new WatermarkableImageCollection();

            foreach (PossibleWatermark current in foundCollection)
            {
                possibleWatermark = current;
                // Several possible watermarks can share one image. This check keeps each image
                // once, in the order it was first found.
                if (watermarkableImages.Contains(possibleWatermark.GetWatermarkableImage()))
                {
                    continue;
                }

                watermarkableImages.InnerAdd(possibleWatermark.GetWatermarkableImage());
            }

            return watermarkableImages;
        }

        /// <summary>
        /// Returns a collection of all the images in the current content part.
        /// </summary>
        /// <returns>A collection of watermarkable images.</returns>
        public WatermarkableImageCollection FindImages()
        {
            return this.FindImages(null);
        }

        /// <summary>
        /// Returns a collection of content parts that are sorted in the current content part. Content
        /// parts can be selected using the specified search criteria.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>A collection of possible watermarks.</returns>
        public PossibleWatermarkCollection Search(SearchCriteria searchCriteria)
        {
            return this.SearchInternal(searchCriteria);
        }

        /// <summary>
        /// Returns a collection of all the content parts available in current content part.
        /// </summary>
        /// <returns>A collection of possible watermarks.</returns>
        public PossibleWatermarkCollection Search()
        {
            return this.Search(new AcceptAllCriteria());
        }

        internal virtual AddWatermarkResult AddWatermarkInternal(Watermark watermark)
        {
            // No watermark options are passed from this path.
            return GetProcessor().InnerAdd(this, watermark, null);
        }

        internal virtual PossibleWatermarkCollection SearchInternal(SearchCriteria searchCriteria)
        {
            return GetProcessor().InnerSearch(this, searchCriteria);
        }

        internal virtual void InnerClear()
        {
        }

        internal virtual void InnerThrowIfClosed(Watermark watermark)
        {
            // The registry check is skipped whenever the registry reports invariant.
            if (!ContentWatermarkRegistry.IsInvariant())
            {
                ContentWatermarkRegistry.Act(GetContent(), watermark);
            }
        }

        internal Content GetContent()
        {
            return GetContent(this);
        }

        internal WatermarkerSettings GetSettings()
        {
            Content content = GetContent();

            // Null when no Content is found among this part and its ancestors.
            return content == null ? null : content.GetSettings2();
        }

        /// <summary>
        /// Walks up the parent chain until it reaches a Content, with one call per level. For
        /// example, an image inside a page inside a Content returns that Content after two steps. A
        /// chain without a Content returns null.
        /// </summary>
        private static Content GetContent(ContentPart contentPart)
        {
            Content resultContent;

            if (contentPart == null)
            {
                return null;
            }

            Content content = contentPart as Content;

            if (content == null)
            {
                return GetContent(contentPart.GetParent());
            }

            resultContent = content;

            return resultContent;
        }
    }
}
