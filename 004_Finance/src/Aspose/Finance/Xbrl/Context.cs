/*
 * Represents a reporting context: an id together with a period, an entity and an optional
 * scenario. Built directly, it gets a freshly generated id. The two internal constructors read
 * either the Dom Element tree or a System.Xml node. Both take the id attribute, generate an id
 * when it is missing or empty, and pass recognised children to the ContextPeriod, ContextEntity
 * and ContextSenario parsers. The schema collection is passed along so dimension members can be
 * resolved to concepts.
 */
namespace Aspose.Finance.Xbrl
{
    using Aspose.Finance.Xbrl.Dom;
    using System;
    using System.Xml;

    public class Context
    {
        private string id;
        private ContextPeriod period;
        private ContextEntity entity;
        private ContextSenario scenario;

        public Context(ContextPeriod period, ContextEntity entity)
        {
            this.period = period;
            this.entity = entity;
            id = XbrlNames2.NewArcId();
        }

        internal Context(SchemaRefCollection schemas, Element element)
        {
            // Attributes are matched by local name only, so any prefix is ignored. If several
            // match, the last one wins.
            foreach (Attr attribute in element.Attributes)
            {
                if (attribute.LocalName.Equals(StringTable2.fmp(1901571084)))
                {
                    id = attribute.Value;
                }
            }
            if (string.IsNullOrEmpty(id))
            {
                id = XbrlNames2.NewArcId();
            }
            // Children are matched by local name regardless of namespace. A repeated child
            // replaces the earlier object, and unrecognised children are skipped, so Period,
            // Entity or Scenario can remain null.
            foreach (Element child in element.ChildElements)
            {
                if (child.LocalName.Equals(StringTable2.fmp(1901543939)))
                {
                    period = new ContextPeriod(child);
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901543950)))
                {
                    entity = new ContextEntity(schemas, child);
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901543997)))
                {
                    scenario = new ContextSenario(schemas, child);
                }
            }
        }

        internal Context(SchemaRefCollection schemas, XmlNode node)
        {
            string idValue = XbrlNames2.GetAttributeValue(node, StringTable2.fmp(1901571084));
            // XbrlNames2.IsEmpty decides here instead of string.IsNullOrEmpty; any value it treats
            // as empty gets a generated id.
            if (!XbrlNames2.IsEmpty(idValue))
            {
                id = idValue;
            }
            else
            {
                id = XbrlNames2.NewArcId();
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(StringTable2.fmp(1901543939)))
                {
                    period = new ContextPeriod(child);
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901543950)))
                {
                    entity = new ContextEntity(schemas, child);
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901543997)))
                {
                    scenario = new ContextSenario(schemas, child);
                }
            }
        }

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public ContextPeriod Period
        {
            get
            {
                return period;
            }
            set
            {
                period = value;
            }
        }

        public ContextEntity Entity
        {
            get
            {
                return entity;
            }
            set
            {
                entity = value;
            }
        }

        public ContextSenario Scenario
        {
            get
            {
                return scenario;
            }
            set
            {
                scenario = value;
            }
        }
    }
}
