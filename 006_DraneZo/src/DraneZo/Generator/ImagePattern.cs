namespace DraneZo.Generator {
    using System;


    /// <summary>
    /// Represents the pattern, which uses the image.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class ImagePattern : ColouredTilingPattern
    {
        #region Initializators

        /// <summary>
        /// Creates <see cref="ImagePattern"/> instance.
        /// </summary>
        /// <param name="image">Image to set.</param>
        /// <param name="tileWidth">Tile width.</param>
        /// <param name="tileHeight">Tile height.</param>
        public ImagePattern(Image image, float tileWidth, float tileHeight)
        {
            // The caller's image instance is kept and tiled as given, so later changes to it show
            // up in this pattern and in any clone.
            this.image = image;
            this.Add(image, tileWidth, tileHeight);
        }

        /// <summary>
        /// Creates <see cref="ImagePattern"/> instance.
        /// </summary>
        /// <param name="fileName">Image file name.</param>
        /// <param name="tileWidth">Tile width.</param>
        /// <param name="tileHeight">Tile height.</param>
        public ImagePattern(string fileName, float tileWidth, float tileHeight)
        {
            // A fresh image is built here, so only the file path is known; its size stays zero
            // until Add fills it from the tile size.
            this.image = new Image();
            this.image.ImageInfo.File = fileName;
            this.Add(image, tileWidth, tileHeight);
        }

        #endregion

        #region Properties

        #region protected internal Image image

        /// <summary>
        /// This image will be used as pattern.
        /// </summary>
        protected internal Image image;

        #endregion

        #endregion

        #region Methods

        #region private void add(Image image, float tileWidth, float tileHeight)

        /// <summary>
        /// Sets image.
        /// </summary>
        /// <param name="image">Image to set.</param>
        /// <param name="tileWidth">Tile width.</param>
        /// <param name="tileHeight">Tile height.</param>
        private void Add(Image image, float tileWidth, float tileHeight) // 增加
        {
            // Step equals tile size, so tiles sit edge to edge with no gap or overlap; a 20 by 10
            // tile repeats every 20 units across and 10 up.
            this.width = tileWidth;
            this.height = tileHeight;
            this.xStep = tileWidth;
            this.yStep = tileHeight;

            // The image is pinned to the tile origin so each tile draws it from the corner,
            // whatever position it held before.
            image.SetTop(0F);
            image.SetLeft(0F);
            // A zero width means none was fixed, so the image is stretched to the tile; a width
            // already set is kept even if it differs from the tile.
            if (image.ImageInfo.FixWidth == 0F)
            {
                image.ImageInfo.FixWidth = tileWidth;
            }
            if (image.ImageInfo.FixHeight == 0F)
            {
                image.ImageInfo.FixHeight = tileHeight;
            }
            // This changes the image passed in, so its position and fixed size stay altered after
            // construction.
            this.tile.AddParagraph(image);
        }
        #endregion

        #region Serialization

        #region public override object CompleteClone()

        /// <summary>
        /// Completely clones pattern.
        /// </summary>
        /// <returns>Object.</returns>
        public override object CompleteClone()
        {
            // The clone is rebuilt from the same image and the stored tile size, so it shares the
            // image rather than copying it.
            ImagePattern clone = new ImagePattern(this.image, this.width, this.height);
            base.CompleteCloneInternal(clone);
            return clone;
        }

        #endregion

        #region public override object Clone()

        /// <summary>
        /// Copies the pattern.
        /// </summary>
        /// <returns>Pattern Copy.</returns>
        public override object Clone()
        {
            ImagePattern myClone = new ImagePattern(this.image, this.width, this.height);
            base.CloneInternal(myClone);
            return myClone;
        }

        #endregion

        #region internal void CloneInternal(ImagePattern clone)

        /// <summary>
        /// Copies the pattern data to the clone.
        /// </summary>
        /// <param name="clone"></param>
        internal void CloneInternal(ImagePattern clone)
        {
            base.CloneInternal(clone);
            // The image reference is shared, not copied, so the clone and source tile the same
            // image object.
            clone.image = this.image;
        }
        #endregion

        #region internal void CompleteCloneInternal(ImagePattern clone)

        /// <summary>
        /// Completely copies the pattern data to the clone.
        /// </summary>
        /// <param name="clone"></param>
        internal void CompleteCloneInternal(ImagePattern clone)
        {
            base.CompleteCloneInternal(clone);
            clone.image = this.image;
        }
        #endregion

        #endregion

        #endregion
    }
}
