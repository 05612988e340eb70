using System.Drawing;

namespace Aspose.Rendering.Aspose.Foundation5956749
{
    /// <summary>
    /// Represents an outline item.
    /// </summary>
    [System.Serializable]
    internal sealed class GarmenixOutlineItem : GarmenixNode
    {
        /// <summary>
        /// Level and title are fixed at construction; only the origin can change.
        /// </summary>
        private readonly int mLevel;
        private readonly string mTitle;
        private PointF mOrigin = PointF.Empty;

        /// <summary>
        /// Initializes a new instance of the GarmenixOutlineItem class.
        /// </summary>
        /// <param name="origin">Specifies where on the page the document should go on.</param>
        /// <param name="level">Item level.</param>
        /// <param name="title">Item title.</param>
        public GarmenixOutlineItem(PointF origin, int level, string title)
        {
            // The origin is the place on the page the outline entry jumps to.
            mOrigin = origin;
            mLevel = level;
            mTitle = title;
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
        /// Gets or sets origin of the item.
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
        /// Gets item level.
        /// </summary>
        public int GetLevel()
        {
            return mLevel;
        }

        /// <summary>
        /// Gets item title.
        /// </summary>
        public string GetTitle()
        {
            return mTitle;
        }
    }
}
