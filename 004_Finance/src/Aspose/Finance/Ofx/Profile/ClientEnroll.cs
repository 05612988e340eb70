/*
 * Holds one yes/no value, whether an account is required, read from a matching child element and
 * written back under a wrapper named by the caller. There is no presence flag, so the value is
 * always written and defaults to false when the element was missing from the input.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Aggregate container
    /// </summary>
    public class ClientEnroll
    {

        #region Fields
        private bool acctRequiredValue;
        #endregion // Fields

        #region Constructors
        public ClientEnroll()
        {
        }

        internal ClientEnroll(XmlNode input)
        {
            foreach (XmlNode node in input.ChildNodes)
            {
                // A repeated element overwrites the earlier one, so the last occurrence wins.
                // Other children are ignored.
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_CLIENTENROLL_ACCTREQUIRED))
                {
                    this.acctRequiredValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public bool AccountRequired
        {
            set
            {
                this.acctRequiredValue = value;
            }
            get
            {
                return this.acctRequiredValue;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        internal void WriteEnroll(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            // Always emitted, even for an instance built with the parameterless constructor.
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_CLIENTENROLL_ACCTREQUIRED, InvariantFormatter.ToInvariantString(this.acctRequiredValue));

            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
