using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Investment closing statement
    /// </summary>
    public class InvestmentClosing
    {
        /// <summary>
        /// Both fields are optional; a null leaves its element out of WriteClosing.
        /// </summary>
        string fitId;

        ImageData imageData;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public InvestmentClosing()
        {
        }

        /// <summary>
        /// Unknown children are skipped and a repeated element replaces the earlier one.
        /// </summary>
        internal InvestmentClosing(XmlNode src)
        {
            foreach (XmlNode node in src.ChildNodes)
            {
                if (node.LocalName.Equals(StringTable2.FromNumber(1901578937)))
                {
                    fitId = node.InnerText;
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901578680)))
                {
                    imageData = new ImageData(node);
                }
            }
        }
        /// <summary>
        /// FI Transaction Id links this closing statement to the transaction for the activity on the account.
        /// </summary>
        public string FITransactionId
        {
            get { return fitId; }
            set { fitId = value; }
        }
        /// <summary>
        /// Image Data aggregate.
        /// </summary>
        public ImageData ImageData
        {
            get { return imageData; }
            set { imageData = value; }
        }
        /// <summary>
        /// Writes the element even when both fields are null, producing an empty aggregate.
        /// </summary>
        internal void WriteClosing(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            if (fitId != null)
                writer.WriteElementString(StringTable2.FromNumber(1901578937), fitId);
            if (imageData != null)
                imageData.WriteElement(writer, StringTable2.FromNumber(1901578680));
            writer.WriteEndElement();
        }
    }
}
