/*
 * Holds a mixed list of investment positions and converts it to and from an XML element. The
 * internal constructor walks the element's direct children and turns each of five recognised tags
 * into the matching position type. WriteXml does the reverse, choosing each output tag from the
 * entry's runtime type. Both paths share one lazily created list, so positions are written back in
 * the order they were read or added.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Contains investment position.
    /// </summary>
    public class InvestmentPositionList
    {
        #region Fields
        /// <summary>
        /// Backing list. It stays null until InvestmentPositions is first read, so a freshly built
        /// instance holds no list at all.
        /// </summary>
        List<AbstractPositionBase> _investmentPositions;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Creates new instance.
        /// </summary>
        public InvestmentPositionList()
        {
        }

        /// <summary>
        /// Creates new instance from XML node.
        /// </summary>
        /// <param name="node">The XML node.</param>
        internal InvestmentPositionList(XmlNode node)
        {
            // Children with any other name, including text and comment nodes, are skipped.
            // Repeated tags each add a new entry, so three POSSTOCK children give three positions
            // in document order.
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("POSMF"))
                {
                    InvestmentPositions.Add(new PositionMutualFund(n));
                }
                else if (n.LocalName.Equals("POSSTOCK"))
                {
                    InvestmentPositions.Add(new PositionStock(n));
                }
                else if (n.LocalName.Equals("POSDEBT"))
                {
                    InvestmentPositions.Add(new PositionDebt(n));
                }
                else if (n.LocalName.Equals("POSOPT"))
                {
                    InvestmentPositions.Add(new PositionOption(n));
                }
                else if (n.LocalName.Equals("POSOTHER"))
                {
                    InvestmentPositions.Add(new PositionOther(n));
                }
            }
        }
        #endregion Constructor

        #region Properties

        public List<AbstractPositionBase> InvestmentPositions
        {
            get
            {
                // Reading the property creates the list on demand, which is what lets the
                // constructor call Add without first setting the list up.
                if (_investmentPositions == null)
                {
                    _investmentPositions = new List<AbstractPositionBase>();
                }
                return _investmentPositions;
            }
            set
            {
                // Assigning null is accepted; the next read of the property replaces it with a new
                // empty list.
                _investmentPositions = value;
            }
        }

        #endregion Properties

        #region Methods
        internal void WriteXml(XmlTextWriter writer, string tag)
        {
            writer.WriteStartElement(tag);

            // Reads the field rather than the property, so writing never creates a list. A null
            // list and an empty list both produce just the empty wrapper element.
            if (_investmentPositions != null && _investmentPositions.Count > 0)
            {
                foreach (AbstractPositionBase pos in _investmentPositions)
                {
                    // The first matching type test wins. An entry whose runtime type matches none
                    // of the five branches is left out of the output without error.
                    if (pos is PositionMutualFund)
                    {
                        (pos as PositionMutualFund).WritePositionMutualFund(writer, "POSMF");
                    }
                    else if (pos is PositionStock)
                    {
                        (pos as PositionStock).WritePositionStock(writer, "POSSTOCK");
                    }
                    else if (pos is PositionDebt)
                    {
                        (pos as PositionDebt).WritePositionDebt(writer, "POSDEBT");
                    }
                    else if (pos is PositionOption)
                    {
                        (pos as PositionOption).WritePositionOption(writer, "POSOPT");
                    }
                    else if (pos is PositionOther)
                    {
                        (pos as PositionOther).WritePositionOther(writer, "POSOTHER");
                    }
                }
            }
            writer.WriteEndElement();
        }
        #endregion Methods
    }
}
