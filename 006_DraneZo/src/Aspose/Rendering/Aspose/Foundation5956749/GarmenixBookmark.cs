using System.Drawing;

namespace Aspose.Rendering.Aspose.Foundation5956749
{
    /// <summary>
    /// Represents a bookmark.
    /// </summary>
    [System.Serializable]
    internal sealed class GarmenixBookmark : GarmenixNode
    {
        /// <summary>
        /// Fixed at construction; HasReservedPrefix requires it to be non-null.
        /// </summary>
        private readonly string mName;
        private PointF mOrigin = PointF.Empty;

        /// <summary>
        /// Initializes a new instance of the GarmenixBookmark class.
        /// </summary>
        /// <param name="origin">Specifies where on the page the document should go on.</param>
        /// <param name="name">Bookmark name.</param>
        public GarmenixBookmark(PointF origin, string name)
        {
            mOrigin = origin;
            mName = name;
        }

        /// <summary>
        /// Accepts visitor.
        /// </summary>
        /// <param name="visitor">Visitor object.</param>
        public override void Accept(lfo visitor)
        {
            visitor.xtk(this);
        }

        /// <summary>
        /// Gets or sets origin of the bookmark.
        /// </summary>
        public PointF GetOrigin()
        {
            return mOrigin;
        }
        public void SetOrigin(PointF m)
        {
            mOrigin = m;
        }

        /// <summary>
        /// Bookmark name.
        /// </summary>
        public string GetName()
        {
            return mName;
        }

        /// <summary>
        /// Gets a value indicating whether the bookmark name starts with the reserved prefix.
        /// </summary>
        public bool HasReservedPrefix()
        {
            // Throws if the name given to the constructor was null.
            return mName.StartsWith(ciq.aljq(-1652181069));
        }
    }
}
