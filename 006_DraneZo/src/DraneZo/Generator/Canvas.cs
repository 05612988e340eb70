using System;
using System.Drawing;

namespace DraneZo.Generator
{
    /// <summary>
    /// Represents a rectangular area that contains paragraphs.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class Canvas : Paragraph, ICloneable
    {
        /// <summary>
        /// Records that a width was given explicitly. Clone copies the width only when this is
        /// true, so an unset width stays unset on the copy.
        /// </summary>
        internal bool isBoxWidthSet;
        private BorderInfo m_Border;
        private Color m_FillColor;
        private Paragraphs m_Paragraphs = new Paragraphs();

        /// <summary>
        /// Initializes a new instance of the Canvas class.
        /// </summary>
        public Canvas(float width, float height)
        {
            this.BoxWidth = width;
            this.BoxHeight = height;
        }

        /// <summary>
        /// Initializes a new instance of the Canvas class.
        /// </summary>
        public Canvas()
        {
            // Default height is 279. The width is left unset, so isBoxWidthSet stays false.
            this.BoxHeight = 279;
        }

        /// <summary>
        /// Gets or sets width of the canvas.
        /// </summary>
        public float BoxWidth
        {
            get { return base.GetBoxWidth(); }
            set
            {
                base.SetBoxWidth(value);
                isBoxWidthSet = true;
            }
        }

        /// <summary>
        /// Gets or sets height of the canvas.
        /// </summary>
        public float BoxHeight
        {
            get { return base.GetBoxHeight(); }
            // No flag is kept for height; Clone always copies it.
            set { base.SetBoxHeight(value); }
        }

        /// <summary>
        /// Gets or sets information about canvas' borders.
        /// </summary>
        public BorderInfo Border
        {
            get { return this.m_Border; }
            set { this.m_Border = value; }
        }

        /// <summary>
        /// Gets or sets canvas' backcolor.
        /// </summary>
        public Color FillColor
        {
            get { return this.m_FillColor; }
            set { this.m_FillColor = value; }
        }

        /// <summary>
        /// Gets the collection of paragraphs which contained in this Canvas object.
        /// </summary>
        public Paragraphs Paragraphs
        {
            get { return this.m_Paragraphs; }
            set { this.m_Paragraphs = value; }
        }

        /// <summary>
        /// Clones an object.
        /// </summary>
        /// <returns>Cloned object.</returns>
        public override object CompleteClone()
        {
            // Starts from Clone and then adds a complete clone of each contained paragraph.
            Canvas canvas = Clone() as Canvas;
            if (this.Paragraphs != null)
            {
                foreach (Paragraph paragraph in this.Paragraphs)
                    canvas.Paragraphs.Add(paragraph.CompleteClone() as Paragraph);
            }
            return canvas;
        }

        /// <summary>
        /// Clones an object.
        /// </summary>
        /// <returns>Cloned object.</returns>
        public object Clone()
        {
            // FillColor and Border are cloned so the copy can be restyled independently. The ID is
            // shared unchanged.
            Canvas canvas = new Canvas();


            if (this.FillColor != null)
                canvas.FillColor = this.FillColor.Clone() as Color;
            if (this.Border != null)
                canvas.Border = this.Border.Clone() as BorderInfo;

            canvas.BoxHeight = this.BoxHeight;

            if (this.isBoxWidthSet)
                canvas.BoxWidth = this.BoxWidth;
            
            if (ID != null)
            {
                canvas.ID = this.ID;
            }

            canvas.IsDisabled = this.IsDisabled;
            return canvas;
        }
    }
}
