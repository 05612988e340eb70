/*
 * Parses a calculation link element into its locators and calculation arcs, keeping both in
 * document order. Each arc is given this link so it can later match its labels against Locators.
 */
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
    /// <summary>
    /// See definition: <a href="http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd">xbrl-linkbase-2003-12-31.xsd</a>.
    /// </summary>
    public class CalculationLink
    {
        private List<LocatorElement> _locators;
        private List<CalculationArc> _arcs;

        internal CalculationLink()
        {
        }

        internal CalculationLink(XmlNode calculationLink)
        {
            foreach (XmlNode node in calculationLink.ChildNodes)
            {
                if (node.LocalName.Equals(XlinkConstants.ElementLoc))
                {
                    Locators.Add(new LocatorElement(node));
                }
                else if (node.LocalName.Equals(XlinkConstants.ElementCalculationArc))
                {
                    // Arcs read the locator list when their lookups run, not at parse time, so a
                    // locator that follows its arc in the document is still found.
                    CalculationArcs.Add(new CalculationArc(node, this));
                }
            }
        }

        /// <summary>
        /// Has no setter; the list is made on first read and after that only changes in place.
        /// </summary>
        public List<LocatorElement> Locators
        {
            get
            {
                if (_locators == null)
                {
                    _locators = new List<LocatorElement>();
                }
                return _locators;
            }
        }

        public List<CalculationArc> CalculationArcs 
        {
            get
            {
                if (_arcs == null)
                {
                    _arcs = new List<CalculationArc>();
                }
                return _arcs;
            }
            set { _arcs = value; }
        }
    }
}
