using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Email
{
    /// <summary>
    /// The properties of the MSG file for messages.
    /// </summary>
    public class MsgPackage : EmailPackage
    {
        /// <summary>
        /// Headers go to the base package; body, categories and delivery time are set afterwards
        /// through the internal setters.
        /// </summary>
        internal MsgPackage(Aspose.Email.HeaderCollection headers) : base(headers)
        {
        }

        /// <summary>
        /// Gets the email body.
        /// </summary>
        public string Body => GetValue(StringTable.GetTagName(-510295218)).ToClass<string>();

        internal void SetBody(string body)
        {
            SetValue(StringTable.GetTagName(-510295218), (object)body);
        }

        /// <summary>
        /// Gets the email message categories.
        /// </summary>
        public string[] Categories => GetValue(StringTable.GetTagName(-510295205)).ToArray<string>();

        /// <summary>
        /// The array is stored as passed.
        /// </summary>
        internal void SetCategories(string[] categories)
        {
            SetValue(StringTable.GetTagName(-510295205), (object)categories);
        }

        /// <summary>
        /// Gets the email message delivery time.
        /// </summary>
        public DateTime DeliveryTime => GetValue(StringTable.GetTagName(-510295254)).ToStruct(DateTime.MinValue);

        internal void SetDeliveryTime(DateTime deliveryTime)
        {
            SetValue(StringTable.GetTagName(-510295254), (object)deliveryTime);
        }

        /// <summary>
        /// Each name matches a public property of this class.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> EnumerateDescriptors()
        {
            yield return new PropertyDescriptor("Body");
            yield return new PropertyDescriptor("Categories");
            yield return new PropertyDescriptor("DeliveryTime");
        }
    }
}
