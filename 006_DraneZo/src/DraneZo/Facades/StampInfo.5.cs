using System;
using System.Drawing.Imaging;
using System.Drawing;

using DraneZo.Annotations;
using DraneZo.Text;

namespace DraneZo.Facades
{
    /// <summary>
    /// Class that represents stamp.
    /// </summary>
    public sealed class StampInfo
    {
        private int m_stampId;
        private int m_indexOnPage;
        private StampType m_stampType;
        private Rectangle m_rectangle;
        private System.Drawing.Image m_image;
        private XForm m_form;
        private bool m_isVisible;

        /// <summary>
        /// Image-based stamp. Form stays null here, so Text returns an empty string.
        /// </summary>
        internal StampInfo(int stampId, StampType stampType, int indexOnPage, Rectangle bbox, System.Drawing.Image image, bool isVisible)
        {
            m_stampId = stampId;
            m_stampType = stampType;
            m_indexOnPage = indexOnPage;
            m_rectangle = bbox;
            m_image = image;
            this.m_isVisible = isVisible;
        }

        /// <summary>
        /// Form-based stamp. Image stays null here.
        /// </summary>
        internal StampInfo(int stampId, StampType stampType, int indexOnPage, Rectangle bbox, XForm form, bool isVisible)
        {
            m_stampId = stampId;
            m_stampType = stampType;
            m_indexOnPage = indexOnPage;
            this.m_rectangle = bbox;
            this.m_form = form;
            m_isVisible = isVisible;
        }
        /// <summary>
        /// Unique id of stamp.
        /// </summary>
        public int StampId
        {
            get
            {
                return this.m_stampId;
            }
        }
        /// <summary>
        /// Index of stamp.
        /// </summary>
        public int IndexOnPage
        {
            get
            {
                return m_indexOnPage;
            }
        }
        /// <summary>
        /// Type of stamp.
        /// </summary>
        public StampType StampType
        {
            get
            {
                return m_stampType;
            }
        }
        /// <summary>
        /// Rectangle that represents place of stamp on page.
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                return m_rectangle;
            }
        }
        /// <summary>
        /// Image of stamp.
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return this.m_image; }
        }
        /// <summary>
        /// Form of stamp.
        /// </summary>
        public XForm Form
        {
            get
            {
                return this.m_form;
            }
        }
        /// <summary>
        /// Text of stamp.
        /// </summary>
        public string Text
        {
            get
            {
                // The text is extracted from the form's content on every read, not cached. Without
                // a form the result is an empty string, never null.
                if (Form != null)
                {
                    DraneZo.Text.TextAbsorber textAbsorber = new DraneZo.Text.TextAbsorber();
                    textAbsorber.Visit(Form);
                    return textAbsorber.Text;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Flag that determines whether stamp should be visible or not.
        /// </summary>
        public bool Visible
        {
            get { return this.m_isVisible; }
        }
    }
}
