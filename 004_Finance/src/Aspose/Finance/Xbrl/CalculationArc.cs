/*
 * Adds a weight and a back-reference to the owning calculation link to an arc. The link lets
 * GetFromLocs and GetToLocs resolve the arc's From and To labels into the locators of that same
 * link.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
    /// <summary>
    /// See definition: <a href="http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd">xbrl-linkbase-2003-12-31.xsd</a>.
    /// </summary>
    public class CalculationArc : Arc
    {
        private CalculationLink _link;
        private Decimal _weight;

        internal CalculationArc()
        {
        }

        internal CalculationArc(XmlNode arcCalc, CalculationLink link) : base(arcCalc)
        {
            string weight = XbrlNames2.GetAttributeValue(arcCalc, XbrlConstants.AttributeWeight);
            // Only a missing attribute is skipped, and in that case the weight stays 0.
            if (weight != null)
            {
                _weight = XbrlNames2.ParseDecimal(weight);
            }

            _link = link;
        }

        internal CalculationLink GetLink()
        {
            return _link;
        }

        public Decimal Weight
        {
            get { return _weight; }
            set { _weight = value; }
        }

        public List<LocatorElement> GetFromLocs()
        {
            // Returns null when the arc has no link or no From label, but an empty list when the
            // label matches no locator.
            if (_link == null || string.IsNullOrEmpty(From))
            {
                return null;
            }
            List<LocatorElement> loc = new List<LocatorElement>();
            foreach (LocatorElement item in _link.Locators)
            {
                // Every locator with a matching label is collected, in link order: with labels a,
                // b, a and From "a" the result holds two entries.
                if (item.Label.Equals(From))
                {
                    loc.Add(item);
                }
            }
            return loc;
        }

        public List<LocatorElement> GetToLocs()
        {
            if (_link == null || string.IsNullOrEmpty(To))
            {
                return null;
            }
            List<LocatorElement> loc = new List<LocatorElement>();
            foreach (LocatorElement item in _link.Locators)
            {
                if (item.Label.Equals(To))
                {
                    loc.Add(item);
                }
            }
            return loc;
        }
    }
}
