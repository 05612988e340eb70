/*
 * Groups the locators and definition arcs of one definition link together with the link's role.
 * The node constructor reads the role attribute and then sorts each child by local name into the
 * locator list or the arc list. Each arc gets a back reference to this link, so it can later
 * resolve its labels against Locators.
 */
namespace Aspose.Finance.Xbrl
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class DefinitionLink
    {
        private string role;
        private List<LocatorElement> locators;
        private List<DefinitionArc> definitionArcs;

        internal DefinitionLink()
        {
        }

        internal DefinitionLink(XmlNode node)
        {
            string roleValue = XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901502095));
            // A missing or empty role attribute leaves role null.
            if (!string.IsNullOrEmpty(roleValue))
            {
                role = roleValue;
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(StringTable2.fmp(1901571060)))
                {
                    Locators.Add(new LocatorElement(child));
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901462046)))
                {
                    // An arc may be built before all locators have been read. Arcs search Locators
                    // only when GetFromLocs or GetToLocs is called, by which point the list is
                    // complete.
                    DefinitionArcs.Add(new DefinitionArc(child, this));
                }
            }
        }

        public string Role
        {
            get
            {
                return role;
            }
            set
            {
                role = value;
            }
        }

        /// <summary>
        /// Creating the list on first access keeps it non-null both for callers and for the
        /// constructor's Add calls.
        /// </summary>
        public List<LocatorElement> Locators
        {
            get
            {
                if (locators == null)
                {
                    locators = new List<LocatorElement>();
                }
                return locators;
            }
        }

        public List<DefinitionArc> DefinitionArcs
        {
            get
            {
                if (definitionArcs == null)
                {
                    definitionArcs = new List<DefinitionArc>();
                }
                return definitionArcs;
            }
        }
    }
}
