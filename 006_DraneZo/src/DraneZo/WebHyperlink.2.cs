namespace DraneZo
{
    using System;
    using System.Xml;

    /// <summary>
    /// Describes link to web site in the document.
    /// </summary>
    public sealed class WebHyperlink : Hyperlink
    {
        #region Fields

        /// <summary>
        /// Contains hyperlink url refereed to web site.
        /// </summary>
        private string _url;

        #endregion

        #region Constructors

        /// <summary>
        /// This constructor initialize new instance of public sealed class WebHyperlink and sets <see cref="Url"/> property.
        /// </summary>
        /// <param name="url">String containing url on web site.</param>
        public WebHyperlink(string url)
        {
            _url = url;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the URI of target web resource for this hyperlink.
        /// </summary>
        public string Url { get { return _url; } set { _url = value; } }

        #endregion

        #region Methods

        /// <inheritdoc/>
        internal override void WriteXml(XmlTextWriter writer)
        {
            // The URL is written as a single attribute whose name comes from resources.
            writer.WriteAttributeString(ResourceStrings.GetString(936408072), Url);
        }

        /// <inheritdoc/>
        internal override void ReadXml(XmlReader reader)
        {
            var count = reader.AttributeCount;
            // Every attribute overwrites Url in turn, so the last one wins whatever its name. With
            // no attributes, Url keeps its current value.
            for (var i = 0; i < count; i++)
            {
                reader.MoveToAttribute(i);
                Url = Convert.ToString(reader.Value);
            }
        }
        #endregion
    }
}
