/*
 * Wraps at most one image message-set version aggregate: it reads it from a matching child element
 * and writes it back inside an element named by the caller. A repeated child replaces the earlier
 * one. If none is present, the property stays null and writing gives an empty wrapper.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Aggregate container
    /// </summary>
    public class ImageMessageSet : AbstractMessageSet
    {

        #region Fields
        private ImageMessageSetV1 imageMessageSetV1Value;
        #endregion // Fields

        #region Constructors
        public ImageMessageSet()
        {
        }

        internal ImageMessageSet(XmlNode input)
        {
            foreach (XmlNode node in input.ChildNodes)
            {
                // Only this child name is recognised; others are ignored.
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_IMAGEMESSAGESET_IMAGEMESSAGESETV1))
                {
                    this.imageMessageSetV1Value = new ImageMessageSetV1(node);
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public ImageMessageSetV1 ImageMessageSetV1
        {
            set
            {
                this.imageMessageSetV1Value = value;
            }
            get
            {
                return this.imageMessageSetV1Value;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        /// <summary>
        /// The version is written under the tag the constructor matches, so the output reads back
        /// the same way.
        /// </summary>
        internal void WriteImageSet(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            if (this.imageMessageSetV1Value != null)
            {
                this.imageMessageSetV1Value.WriteImageVersion(writer, OfxConst.C_OFX_PROFILE_IMAGEMESSAGESET_IMAGEMESSAGESETV1);
            }

            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
