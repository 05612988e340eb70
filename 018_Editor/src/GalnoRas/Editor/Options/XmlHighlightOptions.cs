namespace GalnoRas.Editor.Options
{
    using System.Drawing;

    /// <summary>
    /// Defines how XML will be highlighted
    /// </summary>
    public sealed class XmlHighlightOptions : IEditOptions
    {
        /// <summary>
        /// Each highlighted XML part has a Font and a Color pair; fields stay null or the default
        /// Color until set, and no defaults are filled in here.
        /// </summary>
        private Font _xmlTagsFontSettings;
        private Color _xmlTagsFontColor;
        private Font _attributeNamesFontSettings;
        private Color _attributeNamesFontColor;
        private Font _attributeValuesFontSettings;
        private Color _attributeValuesFontColor;
        private Font _innerTextFontSettings;
        private Color _innerTextFontColor;
        private Font _htmlCommentsFontSettings;
        private Color _htmlCommentsFontColor;
        private Font _cDataFontSettings;
        private Color _cDataFontColor;

        /// <summary>
        /// Leaves every font null and every color at default(Color), so a caller sets only the
        /// parts it wants styled.
        /// </summary>
        public XmlHighlightOptions()
        {

        }

        /// <summary>
        /// Set XML opening, closing or self-closing tags font settings: size, style, name and other
        /// </summary>
        public Font XmlTagsFontSettings
        {
            get
            {
                return _xmlTagsFontSettings;
            }
            set
            {
                _xmlTagsFontSettings = value;
            }
        }

        /// <summary>
        /// Set XML opening, closing or self-closing tags font color
        /// </summary>
        public Color XmlTagsFontColor
        {
            get
            {
                return _xmlTagsFontColor;
            }
            set
            {
                _xmlTagsFontColor = value;
            }
        }

        /// <summary>
        /// Set XML attribute names font settings: size, style, name and other
        /// </summary>
        public Font AttributeNamesFontSettings
        {
            get
            {
                return _attributeNamesFontSettings;
            }
            set
            {
                _attributeNamesFontSettings = value;
            }
        }

        /// <summary>
        /// Set XML attribute names color
        /// </summary>
        public Color AttributeNamesFontColor
        {
            get
            {
                return _attributeNamesFontColor;
            }
            set
            {
                _attributeNamesFontColor = value;
            }
        }

        /// <summary>
        /// Set XML attribute values font settings: size, style, name and other
        /// </summary>
        public Font AttributeValuesFontSettings
        {
            get
            {
                return _attributeValuesFontSettings;
            }
            set
            {
                _attributeValuesFontSettings = value;
            }
        }

        /// <summary>
        /// Set XML attribute values font color
        /// </summary>
        public Color AttributeValuesFontColor
        {
            get
            {
                return _attributeValuesFontColor;
            }
            set
            {
                _attributeValuesFontColor = value;
            }
        }

        /// <summary>
        /// Set XML text inside the tag font settings: size, style, name and other
        /// </summary>
        public Font InnerTextFontSettings
        {
            get
            {
                return _innerTextFontSettings;
            }
            set
            {
                _innerTextFontSettings = value;
            }
        }

        /// <summary>
        /// Set XML text inside the tag font color
        /// </summary>
        public Color InnerTextFontColor
        {
            get
            {
                return _innerTextFontColor;
            }
            set
            {
                _innerTextFontColor = value;
            }
        }

        /// <summary>
        /// Set XML info comments font settings: size, style, name and other
        /// </summary>
        public Font HtmlCommentsFontSettings
        {
            get
            {
                return _htmlCommentsFontSettings;
            }
            set
            {
                _htmlCommentsFontSettings = value;
            }
        }

        /// <summary>
        /// Set XML comments font color
        /// </summary>
        public Color HtmlCommentsFontColor
        {
            get
            {
                return _htmlCommentsFontColor;
            }
            set
            {
                _htmlCommentsFontColor = value;
            }
        }

        /// <summary>
        /// Set XML CDATA (character data) font settings: size, style, name and other
        /// </summary>
        public Font CDataFontSettings
        {
            get
            {
                return _cDataFontSettings;
            }
            set
            {
                _cDataFontSettings = value;
            }
        }

        /// <summary>
        /// Set XML CDATA (character data) font color
        /// </summary>
        public Color CDataFontColor
        {
            get
            {
                return _cDataFontColor;
            }
            set
            {
                _cDataFontColor = value;
            }
        }
    }
}
