/*
 * Describes one account service request: an optional add, change or delete action plus the service
 * it concerns. Parsing keeps whichever action element it reads and converts the service text with
 * Enum.Parse. Writing dispatches on the action's runtime type to that type's writer, then always
 * writes the service element.
 */
namespace Aspose.Finance.Ofx.Signup
{
    using System;
    using System.Xml;

    public class AccountRequest
    {
        /// <summary>
        /// Holds at most one action. If the input has several action elements, the last one read
        /// wins.
        /// </summary>
        private AbstractServiceAction serviceAction;

        private ServiceEnum service;

        public AccountRequest()
        {}

        internal AccountRequest(XmlNode node)
        {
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
                    // Enum.Parse is case-sensitive and throws on text that is not a ServiceEnum
                    // member name, aborting the constructor.
                    service = (ServiceEnum)Enum.Parse(typeof(ServiceEnum), item.InnerText);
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

        internal void WriteAccountRequest(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);

            if (serviceAction != null)
            {
                // Only these three types are written here. Another AbstractServiceAction subclass
                // in this field produces no action element.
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

            // Written even when no Service child was parsed or set, in which case the field holds
            // its default enum value.
            writer.WriteElementString(NameTable.Service, Enum.GetName(typeof(ServiceEnum), service));
            writer.WriteEndElement();
        }
    }
}
