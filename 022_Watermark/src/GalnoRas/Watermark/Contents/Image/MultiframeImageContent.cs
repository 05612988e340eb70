/*
 * Base for image formats that hold several frames. It keeps a frame collection that a subclass
 * assigns through SetFrames, and it describes the document page by page from those frames.
 * GetDocumentInfo reads Frames, so SetFrames has to run before it.
 */
namespace GalnoRas.Watermark.Contents.Image
{
    using System;
    using System.Collections.Generic;
    using GalnoRas.Watermark.Internal;
    using GalnoRas.Watermark.Common;
    using GalnoRas.Watermark.Options;
    using GalnoRas.Watermark.Options.Image;

    /// <summary>
    /// Represents multiframe image container instance.
    /// </summary>
    /// <seealso cref="ImageContent" />
    public abstract partial class MultiframeImageContent : ImageContent
    {
        private ImageFrameCollection frames;

        /// <summary>
        /// Gets the frames.
        /// </summary>
        /// <value>
        /// The frames.
        /// </value>
        public ImageFrameCollection Frames => frames;

        internal void SetFrames(ImageFrameCollection frameCollection)
        {
            frames = frameCollection;
        }

        internal override IDocumentInfo GetDocumentInfo()
        {
            var result = new List<PageInfo>(Frames.Count);
            // Frames map to pages numbered from 1. A three-frame image yields pages 1, 2 and 3,
            // each with that frame's own width and height, and a page count of 3.
            for (int i = 0; i < Frames.Count; i++)
            {
                result.Add(new PageInfo(i + 1, Frames[i].Width, Frames[i].Height));
            }

            return new DocumentInfo(GetFileType(), false, Frames.Count, GetSource().GetSize(), result);
        }

    }
}
