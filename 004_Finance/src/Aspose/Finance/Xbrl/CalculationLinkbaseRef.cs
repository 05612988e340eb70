/*
 * References a calculation linkbase by href and holds the calculation links read from it, in a
 * list created on first access.
 */
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Xbrl.Dom;

namespace Aspose.Finance.Xbrl
{
    /// <summary>
    /// See definition: <a href="http://www.xbrl.org/2003/xbrl-instance-2003-12-31.xsd">xbrl-instance-2003-12-31.xsd</a>.
    /// </summary>
    public class CalculationLinkbaseRef : LinkbaseRef
    {
        private List<CalculationLink> _links;

        internal CalculationLinkbaseRef(string href)
        {
            Href = href;
            // This constructor loads at once, handing itself and the href to a
            // CalculationLinkbaseLoader; the constructor taking a parent collection only records
            // the href and the owner.
            CalculationLinkbaseLoader loader = new CalculationLinkbaseLoader(this, href);
            loader.LoadCalculationLinks(null);
        }

        internal CalculationLinkbaseRef(string href, LinkbaseRefCollection parent)
        {
            Href = href;
            SetOwningCollection(parent);
        }

        internal CalculationLinkbaseRef(XmlNode elm) : base(elm)
        {
        }

        internal CalculationLinkbaseRef(Element elm) : base(elm)
        {
        }

        /// <summary>
        /// No setter, so the list can only be changed in place.
        /// </summary>
        public List<CalculationLink> Links 
        {
            get
            {
                if (_links == null)
                {
                    _links = new List<CalculationLink>();
                }
                return _links;
            }
        }        
    }
}
