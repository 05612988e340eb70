/*
 * Represents one arc inside a definition link. Its parsed fields come from Arc, and it keeps a
 * reference to the owning DefinitionLink so its From and To labels can be resolved to that link's
 * locators.
 */
namespace Aspose.Finance.Xbrl
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class DefinitionArc : Arc
    {
        private DefinitionLink definitionLink;

        internal DefinitionArc()
        {
        }

        internal DefinitionArc(XmlNode node, DefinitionLink link)
            : base(node)
        {
            definitionLink = link;
        }

        internal DefinitionLink GetDefinitionLink()
        {
            return definitionLink;
        }

        /// <summary>
        /// Returns every locator whose Label equals From, compared ordinally and case-sensitively,
        /// in the link's order. Several locators can share a label, so more than one may come back.
        /// Returns null when there is no owning link or From is null or empty, and an empty list
        /// when nothing matches.
        /// </summary>
        public List<LocatorElement> GetFromLocs()
        {
            if (definitionLink == null || string.IsNullOrEmpty(From))
            {
                return null;
            }
            List<LocatorElement> result = new List<LocatorElement>();
            foreach (LocatorElement locator in definitionLink.Locators)
            {
                if (locator.Label.Equals(From))
                {
                    result.Add(locator);
                }
            }
            return result;
        }

        /// <summary>
        /// The same lookup as GetFromLocs, keyed on To instead of From.
        /// </summary>
        public List<LocatorElement> GetToLocs()
        {
            if (definitionLink == null || string.IsNullOrEmpty(To))
            {
                return null;
            }
            List<LocatorElement> result = new List<LocatorElement>();
            foreach (LocatorElement locator in definitionLink.Locators)
            {
                if (locator.Label.Equals(To))
                {
                    result.Add(locator);
                }
            }
            return result;
        }
    }
}
