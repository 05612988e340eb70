using System.Drawing;

namespace Aspose.Rendering.Aspose.Foundation5956749
{
    /// <summary>
    /// Page.
    /// </summary>
    [System.Serializable]
    internal class GarmenixPage : GarmenixCompositeNode
    {
        /// <summary>
        /// Tray is fixed at construction; the width and height constructor uses tray 0.
        /// </summary>
        private readonly int mTray;

        /// <summary>
        /// Initializes a new instance of the GarmenixPage class.
        /// </summary>
        /// <param name="pageWidth">Page width.</param>
        /// <param name="pageHeight">Page height.</param>
        public GarmenixPage(float pageWidth, float pageHeight)
            :
            this(new SizeF(pageWidth, pageHeight), 0)
        { }

        private SizeF mSize = SizeF.Empty;
        private bool endPage;

        /// <summary>
        /// Initializes a new instance of the GarmenixPage class.
        /// </summary>
        /// <param name="size">Page size.</param>
        /// <param name="tray">Tray containing print media.</param>
        public GarmenixPage(SizeF size, int tray)
        {
            mSize = size;
            mTray = tray;
        }

        /// <summary>
        /// Gets or sets page size.
        /// </summary>
        public SizeF GetSize()
        {
            return mSize;
        }
        public void SetSize(SizeF value)
        {
            mSize = value;
        }

        /// <summary>
        /// Gets page width.
        /// </summary>
        public float GetWidth()
        {
            return mSize.Width;
        }

        /// <summary>
        /// Gets page height.
        /// </summary>
        public float GetHeight()
        {
            return mSize.Height;
        }

        /// <summary>
        /// Gets rounded page width.
        /// </summary>
        public int GetRoundedWidth()
        {
            return oxa.ekzq(GetWidth());
        }

        /// <summary>
        /// Gets rounded page height.
        /// </summary>
        public int GetRoundedHeight()
        {
            return oxa.ekzq(GetHeight());
        }

        /// <summary>
        /// Gets tray containing print media.
        /// </summary>
        public int GetTray()
        {
            return mTray;
        }

        public bool IsEndPage()
        {
            return endPage;
        }
        public void SetEndPage(bool value)
        {
            endPage = value;
        }

        /// <summary>
        /// Accepts provided visitor object.
        /// </summary>
        /// <param name="visitor">Visitor object.</param>
        public override void Accept(lfo visitor)
        {
            visitor.xtk(this);
            // If a child throws way, the end visit still runs so the visitor can close the page,
            // and then the exception is rethrown. Other exceptions skip the end visit.
            try
            {
                base.Accept(visitor);
            }
            catch (way)
            {
                visitor.xtl(this);
                throw;
            }
            visitor.xtl(this);
        }
    }
}
