/*
 * Describes one account service response: an optional add, change or delete action, the service it
 * concerns, and that service's status. Parsing keeps the last action element read and converts the
 * service and status text with Enum.Parse. Writing dispatches on the action's runtime type, then
 * writes the service and status elements unconditionally. Because both enums are value types, they
 * are present in every output even when never parsed.
 */
namespace Aspose.Finance.Ofx.Signup
{
    using System;
    using System.Xml;

    public class AccountResponse
    {
        private AbstractServiceAction serviceAction;

        private ServiceEnum service;

        /// <summary>
        /// Like service, this has no null state, so the writer always emits it.
        /// </summary>
        private ServiceStatusEnum serviceStatus;

        public AccountResponse()
        {
        }

        internal AccountResponse(XmlNode node)
        {
            // Any order is accepted. Of several action elements only the last is kept, and unknown
            // children are skipped.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName.Equals(NameTable.ServiceAdd))
                {
                    serviceAction = new ServiceAdd(item);
                }
                else if (item.LocalName.Equals(NameTable.ServiceChange))
                {
                    serviceAction = new ServiceChange(item);
                }
                else if (item.LocalName.Equals(NameTable.ServiceDelete))
                {
                    serviceAction = new ServiceDelete(item);
                }
                else if (item.LocalName.Equals(NameTable.Service))
                {
                    service = (ServiceEnum)Enum.Parse(typeof(ServiceEnum), item.InnerText);
                }
                else if (item.LocalName.Equals(NameTable.ServiceStatus))
                {
                    // Case-sensitive parse that throws when the text names no ServiceStatusEnum
                    // member.
                    serviceStatus = (ServiceStatusEnum)Enum.Parse(typeof(ServiceStatusEnum), item.InnerText);
                }
            }
        }

        public AbstractServiceAction ServiceAction
        {
            get { return serviceAction; }
            set { serviceAction = value; }
        }

        public ServiceEnum Service
        {
            get { return service; }
            set { service = value; }
        }

        public ServiceStatusEnum ServiceStatus
        {
            get { return serviceStatus; }
            set { serviceStatus = value; }
        }

        internal void WriteAccountResponse(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);

            if (serviceAction != null)
            {
                // Exactly one of these writers runs, chosen by runtime type. An unlisted subclass
                // writes nothing for the action.
                if (serviceAction is ServiceAdd)
                {
                    (serviceAction as ServiceAdd).WriteServiceAddXml(writer, NameTable.ServiceAdd);
                }
                else if (serviceAction is ServiceChange)
                {
                    (serviceAction as ServiceChange).WriteServiceChangeXml(writer, NameTable.ServiceChange);
                }
                else if (serviceAction is ServiceDelete)
                {
                    (serviceAction as ServiceDelete).WriteServiceDeleteXml(writer, NameTable.ServiceDelete);
                }
            }

            // Service comes before status, both after the action. A response with no action still
            // writes these two elements.
            writer.WriteElementString(NameTable.Service, Enum.GetName(typeof(ServiceEnum), service));
            writer.WriteElementString(NameTable.ServiceStatus, Enum.GetName(typeof(ServiceStatusEnum), serviceStatus));
            writer.WriteEndElement();
        }
    }
}
