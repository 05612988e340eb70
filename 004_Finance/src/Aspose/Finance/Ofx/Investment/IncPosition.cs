/*
 * Holds an OFX include-position request: an optional as-of date kept as raw text and a boolean
 * include flag, read from an XmlNode's children and written back under a caller-chosen element
 * name.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
	/// Represents the OFX IncPosition.
    /// </summary>
    public class IncPosition
    {
        #region Fields

        private string m_dtAsOf = null;
        /// <summary>
        /// A plain bool with no presence flag: it is false until set, and that false is written
        /// out.
        /// </summary>
        private bool m_include;

        #endregion

        #region Constructor

        public IncPosition()
        {
        }

        #endregion

        #region Constructor(XmlNode)

        internal IncPosition(XmlNode node)
        {
            foreach (XmlNode contentNode in node.ChildNodes)
            {
                if (contentNode.LocalName.Equals(Constant.IncPosition_DtAsOf))
                {
                    DateAsOf = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.IncPosition_Include))
                {
                    // Text is converted by InvariantFormatter.ParseBoolean and written back with
                    // InvariantFormatter.ToInvariantString, so both directions go through the same
                    // helper class.
                    Include = InvariantFormatter.ParseBoolean(contentNode.InnerText);
                }
            }
        }

        #endregion

        #region Properties

        #region DateAsOf

        /// <summary>
		/// Gets or sets the DateAsOf.
        /// </summary>
        public string DateAsOf
        {
            get
            {
                return m_dtAsOf;
            }
            set
            {
                m_dtAsOf = value;
            }
        }

        #endregion

        #region Include

        /// <summary>
		/// Gets or sets the Include.
        /// </summary>
        public bool Include
        {
            get
            {
                return m_include;
            }
            set
            {
                m_include = value;
            }
        }

        #endregion
        #endregion

        #region Function

        #region WriteIncPosition

        internal void WriteIncPosition(XmlTextWriter xtw, string elementName)
        {
            xtw.WriteStartElement(elementName);
            if (m_dtAsOf != null)
            {
                xtw.WriteElementString(Constant.IncPosition_DtAsOf, m_dtAsOf);
            }

            // Include is written even when it was never set, so the output always has this element
            // after the optional date.
            xtw.WriteElementString(Constant.IncPosition_Include, InvariantFormatter.ToInvariantString(m_include));
            xtw.WriteEndElement();
        }

        #endregion
        #endregion
    }
}
