using System;
using System.Drawing;


namespace Aspose.Rendering
{
    /// <summary>
    /// A bookmark denoting a position inside the rasterized document,
    /// corresponding to an outline item, an article thread bead, a link,
    /// or a destination.
    /// </summary>
    [Serializable]
    internal sealed class GarmenixBookmark : GarmenixNode
    {
        #region Fields
        /// <summary>
        /// The name of the bookmark, or parameters of the link, if this bookmark
        /// represents a hyperlink.
        /// </summary>
        private readonly String mName;

        /// <summary>
        /// The location of the bookmark on the page.
        /// </summary>
        private PointF mOrigin = PointF.Empty;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// The name is fixed here because it is readonly; the origin can still change later.
        /// </summary>
        public GarmenixBookmark(PointF origin, String name)
        {
            mOrigin = origin;
            mName = name;
        }
        #endregion Constructors

        /// <summary>
        /// Double dispatch: the renderer's overload for this exact type handles the bookmark.
        /// </summary>
        public override void armu(sin renderer)
        {
            renderer.zdx(this);
        }

        #region Methods
        /// <summary>
        /// Proxy method to get mOrigin property from within Java classes.
        /// </summary>
        public PointF drvm()
        {
            // PointF is a struct, so callers get a copy and cannot move the bookmark through it.
            return mOrigin;
        }

        /// <summary>
        /// Proxy method to set mOrigin property from within Java classes.
        /// </summary>
        public void drvm(PointF value)
        {
            mOrigin = value;
        }

        /// <summary>
        /// Proxy method to get mName property from within Java classes.
        /// </summary>
        public String ekff()
        {
            return mName;
        }

        public bool ekfg()
        {
            // Throws if the bookmark was built with a null name; the prefix match is
            // case-sensitive and culture-aware.
            return mName.StartsWith("art:");
        }
        #endregion Methods
    }
}
