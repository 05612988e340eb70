using System;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
using System.Reflection;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public static class VRSSettingsProcessor
    {
        //Revised method to build the Settings string for the vrs library based on the uer's selections
        // On the VRS Settings tab.
        public static string BuildLegacySettingsString(VRSParameters param, bool XmlFormat)
        {
            XmlDocument documentNode = new XmlDocument();
            XmlNode propertyNode = documentNode.AppendChild(documentNode.CreateElement("propertySet")).AppendChild(documentNode.CreateElement("propertySetValues"));
            StringBuilder legacyParameterBuilder = new StringBuilder();
            legacyParameterBuilder.Append("@");

            // Every public property of the parameter type must carry VRSParameterAttribute, or
            // indexing [0] throws. Reflection promises no property order, so entry order should
            // not be relied on.
            foreach (PropertyInfo property in param.GetType().GetProperties())
            {
                Object propertyValue = null;

                VRSParameterAttribute vrsParamAttribute = (VRSParameterAttribute)property.GetCustomAttributes(typeof(VRSParameterAttribute), false)[0];
                // Only properties whose getter returns null are left out.
                if (AppendProperty(property, vrsParamAttribute, param, out propertyValue) && propertyValue != null)
                {
                    if (XmlFormat)
                    {
                        // Convert.ToInt32 turns bools into 0 or 1 and enums into their numbers. A
                        // non-numeric string value throws here.
                        AppendXmlNodeProperty(propertyNode, vrsParamAttribute.Name, Convert.ToInt32(propertyValue).ToString());
                    }
                    else
                    {
                        AppendLegacyProperty(legacyParameterBuilder, vrsParamAttribute.Name, Convert.ToInt32(propertyValue).ToString());
                    }
                }
            }
            
            // XML form: <propertySet><propertySetValues><shortProperty
            // name="A"><value>1</value></shortProperty>…</propertySetValues></propertySet>.
            if (XmlFormat)
            {
                return documentNode.InnerXml;
            }
            else
            {
                return legacyParameterBuilder.ToString();
            }

        }

        private static void AppendXmlNodeProperty(XmlNode node, string propName, string propValue)
        {
            XmlDocument document = node.OwnerDocument;
            XmlNode shortPropertyNode = document.CreateElement("shortProperty");
            shortPropertyNode.Attributes.Append(document.CreateAttribute("name")).Value = propName;
            XmlNode valueNode = document.CreateElement("value");
            valueNode.InnerText = Convert.ToInt32(propValue).ToString();
            shortPropertyNode.AppendChild(valueNode);
            node.AppendChild(shortPropertyNode);
        }

        private static void AppendLegacyProperty(StringBuilder builder, string name, string value)
        {
            // The comma goes only between entries, so the first entry follows "@" directly.
            if (!builder.ToString().Equals("@"))
            {
                builder.Append(",");
            }

            builder.Append(name);
            builder.Append("=");
            builder.Append(value);
        }

        private static bool AppendProperty(PropertyInfo propInfo, VRSParameterAttribute vrsParamAttribute, 
            VRSParameters param, out object value)
        {
            // Reads the value through the public getter. This method always returns true, so the
            // null check in the caller is the only filter.
            value = propInfo.GetGetMethod().Invoke(param, null);
            return true;
        }
    }

    // The CriticalSection class provides a synchroniztion object that can be used with the C# lock statement
    // to lock the execution of critical section of code to ensure that only
    // one instance of the code runs at any given time.
    // To use it you must add code similar to the following inside of each method that contains critical
    // code that must be synchroinized:
    //
    //	    lock(CriticalSection.syncobject)
    //	    {
    //          This is the critical section of code that should only be executing in one thread at any one time.
    //      }
    // 
    public static class CriticalSection
    {
        /// <summary>
        /// A single object shared by every VRSProcessor, so the lock is process-wide, not per
        /// instance.
        /// </summary>
        public static volatile object syncobject = new object();
    }
}
