namespace DraneZo.Generator
{
    using System;
    using System.Drawing;
    
    /// <summary>
    /// Annotations used to generate PDF
    /// </summary>
#warning Namespace is obsolete
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class Annotation : Attachment
    #region Annotation
    {
        /// <summary>
        /// Starts as None until a caller picks a kind; the setter accepts any enum value without
        /// checking.
        /// </summary>
        private AnnotationType annotationType = AnnotationType.None;           // Type of annotation
        
        /// <summary>
        /// Creates new Annotation and sets some defaults
        /// </summary>
        public Annotation()
        #region ctor()
        {
            // set default values as acrobat does
            IconColor.ColorSpaceType = ColorSpaceType.Rgb;
            // Colour space is set to RGB first, so the black assigned here is read as an RGB
            // value.
            IconColor.RgbColorSpace  = Color.Black;
            // Default icon size is 18 by 18 units, matching the defaults applied alongside the
            // black RGB colour.
            SetIconHeight(18f);
            SetIconWidth(18f);
        }
        #endregion
        /// <summary>
        /// Gets or sets Annotation type
        /// </summary>
        public AnnotationType AnnotationType
        #region public AnnotationType AnnotationType
        {
            get
            {
                return this.annotationType;
            }
            set
            {
                this.annotationType = value;
            }
        }
        #endregion
    }
    #endregion
}
