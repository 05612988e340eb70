using System;
using System.Xml;
using System.Collections.Generic;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Provides a way to send and retrieve non-OFX tags with OFX server.
    /// </summary>
    public class OfxExtensionType
    {
        #region Properties 

        /// <summary>
        /// Get/set the OfxElements.
        /// </summary>
        public List<OfxElementType> OfxElements
        {
            get
            {
                // Created lazily so Add works on a fresh instance; the writer checks the field and
                // so never allocates.
                if (_ofxElements == null)
                {
                    _ofxElements = new List<OfxElementType>();
                }
                return _ofxElements;
            }
            set
            {
                _ofxElements = value;
            }
        }
        #endregion

        #region Fields

        private List<OfxElementType> _ofxElements;
        #endregion

        #region Ctors

        /// <summary>
        /// Creates new OfxExtensionType instance.
        /// </summary>
        public OfxExtensionType()
        {
        }

        /// <summary>
        /// Parses an element and creates a new instance of OfxExtensionType.
        /// </summary>
        /// <param name="node">The node.</param>
        internal OfxExtensionType(XmlNode node)
        {
            // Only OFXEXTENSION children become elements; anything else under the node is dropped.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(("OFXEXTENSION")))
                {
                    OfxElements.Add(new OfxElementType(child));
                }
            }
        }
        #endregion

        #region Writer

        /// <summary>
        /// Write this isntance as a XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="name">The name to use as the tag name when writing.</param>
        internal void SerializeExtension(XmlTextWriter writer, string name)
        {
            writer.WriteStartElement(name);
            {
                // A null or empty list writes only the wrapper element.
                if (_ofxElements != null && _ofxElements.Count > 0)
                {
                    foreach (OfxElementType elt in _ofxElements)
                    {
                        // Each element is written under the OFXEXTENSION tag the parser matches,
                        // so output round-trips.
                        elt.SerializeElement(writer, ("OFXEXTENSION"));
                    }
                }
            }
            writer.WriteEndElement();
        }
        #endregion
    }
}
