/*
 * Maps an OFX destination-bank element to and from XML. The internal constructor reads the one
 * ExtBankDescription child it recognises, and SaveOfxXml writes the wrapper element back, nesting
 * that description only when it is set.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.WireTransfer
{
     /// <summary>
    /// Represents <code>WireDestinationBank</code> OFX element.
    /// </summary>
   public class WireDestinationBank
	{
        private ExtBankDescription _extBankDescription;

		public WireDestinationBank() { }

		internal WireDestinationBank(XmlNode node)
		{
            foreach (XmlNode child in node.ChildNodes)
			{
                // Children with any other local name are skipped; if the tag repeats, the last one
                // read wins.
                if (child.LocalName.Equals(OfxTags.ExtBankDescription))
                {
                    _extBankDescription = new ExtBankDescription(child);
                }

			}
		
		}

         /// <summary>
         /// Returns the extended description of the destination bank.
         /// May return <see langword="null" />.
         /// </summary>
                    public ExtBankDescription ExtBankDescription
        {
            get { return _extBankDescription; }
            set { _extBankDescription = value; }
        }

        internal void SaveOfxXml(XmlTextWriter xw, string tagName)
        {
            xw.WriteStartElement(tagName);

            // With no description the output is an empty element under the given tag name.
            if (_extBankDescription != null)
            {
                _extBankDescription.WriteBankDescriptionXml(xw, OfxTags.ExtBankDescription);
            }

            xw.WriteEndElement();
        }

    }
}
