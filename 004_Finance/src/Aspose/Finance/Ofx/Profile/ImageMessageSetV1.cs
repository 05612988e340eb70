/*
 * Describes the image message set's profile with a default delay value and a default TTL value,
 * both kept as raw strings, on top of the core handled by the base class. The XML constructor lets
 * the base read the core, then takes these two values from the same children. WriteImageVersion
 * writes the core first and then each value that is non-null.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Aggregate container for the profile information regarding the Image
    /// message set
    /// </summary>
    public class ImageMessageSetV1 : AbstractMessageSetVersion
    {

        #region Fields
        /// <summary>
        /// Stored as text, so no unit or numeric range is checked.
        /// </summary>
        private string defImageDelayValue;

        private string defImageTTLValue;
        #endregion // Fields

        #region Constructors
        public ImageMessageSetV1()
        {
        }

        internal ImageMessageSetV1(XmlNode input)
            :
            base(input)
        {
            // Unknown children are ignored. A repeated element overwrites, so the last occurrence
            // wins.
            foreach (XmlNode node in input.ChildNodes)
            {
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_IMAGEMESSAGESETV1_DEFIMGDELAY))
                {
                    this.defImageDelayValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_IMAGEMESSAGESETV1_DEFIMGTTL))
                {
                    this.defImageTTLValue = node.InnerText;
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public string DefaultImageDelay
        {
            set
            {
                this.defImageDelayValue = value;
            }
            get
            {
                return this.defImageDelayValue;
            }
        }

        public string DefaultImageTtl
        {
            set
            {
                this.defImageTTLValue = value;
            }
            get
            {
                return this.defImageTTLValue;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        internal void WriteImageVersion(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            this.WriteCore(writer);

            // Each value is written only when non-null, after the core; an empty string still
            // produces an empty element.
            if (this.defImageDelayValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PROFILE_IMAGEMESSAGESETV1_DEFIMGDELAY, this.defImageDelayValue);
            }
            if (this.defImageTTLValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PROFILE_IMAGEMESSAGESETV1_DEFIMGTTL, this.defImageTTLValue);
            }
            
            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
