/*
 * A hyperlink whose target is a URL string that is written to and read from XML as an attribute.
 */
using System.Xml;
namespace DraneZo
{
    public sealed class WebHyperlink : Hyperlink
    {
        private string _url;

        #region Constructors

        public WebHyperlink(string url)
        {
            _url = url;
        }

        #endregion Constructors

        #region Public members

        /// <summary>
        /// Target url.
        /// </summary>
        public string Url { get => _url; set => _url = value; }

        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteAttributeString(StringTable2.GetString2(2122065905), Url);
        }

        /// <summary>
        /// Every attribute is read in turn and assigned to Url regardless of its name, so the last
        /// attribute read decides the value.
        /// </summary>
        internal override void __n593d088e9fb6efad32765ff7(XmlReader reader)
        {
            int count = reader.AttributeCount;
            for (var index = 0; index < count; ++index)
            {
                reader.MoveToAttribute(index);
                Url = System.Convert.ToString(reader.Value);
            }
        }

        #endregion Public members
    }
}
