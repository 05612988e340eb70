/*
 * A linkbase reference whose Links list holds the definition links loaded from its target. The
 * constructors differ in when loading happens. The href-only form passes itself to a
 * DefinitionLinkWrapper and loads at once, the collection form only records the owning collection,
 * and the node and Element forms rely on LinkbaseRef's parsing.
 */
namespace Aspose.Finance.Xbrl
{
    using Aspose.Finance.Xbrl.Dom;
    using System.Collections.Generic;
    using System.Xml;

    public class DefinitionLinkbaseRef : LinkbaseRef
    {
        private List<DefinitionLink> links;

        internal DefinitionLinkbaseRef(string href)
        {
            Href = href;
            DefinitionLinkWrapper loader = new DefinitionLinkWrapper(this, href);
            // Href is assigned first, so this instance already carries it when the wrapper, which
            // receives it, begins loading.
            loader.LoadDefinitions(null);
        }

        internal DefinitionLinkbaseRef(string href, LinkbaseRefCollection collection)
        {
            Href = href;
            SetOwningCollection(collection);
        }

        internal DefinitionLinkbaseRef(XmlNode node)
            : base(node)
        {
        }

        internal DefinitionLinkbaseRef(Element element)
            : base(element)
        {
        }

        /// <summary>
        /// Created on first access, so the list is never null even before any links are loaded.
        /// </summary>
        public List<DefinitionLink> Links
        {
            get
            {
                if (links == null)
                {
                    links = new List<DefinitionLink>();
                }
                return links;
            }
        }
    }
}
