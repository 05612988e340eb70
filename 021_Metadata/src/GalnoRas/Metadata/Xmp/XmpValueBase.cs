using System.Collections.Generic;
using System.Text;
using GalnoRas.Metadata.Xmp.Resources;

namespace GalnoRas.Metadata.Xmp
{
    /// <summary>
    /// Describes the value of XMP metadata property.
    /// </summary>
    public abstract class XmpValueBase
    {
        //Default implementation
        internal virtual string[] ToStringArray()
        {
            // Default for single values: a one-element array holding ToString().
            return new[] { ToString() };
        }

        /// <summary>
        /// No integer form by default; only overriding types return a number.
        /// </summary>
        internal virtual int? ToInt()
        {
            return null;
        }
    }

    /// <summary>
    /// Defines the XMP array value.
    /// </summary>
    public sealed class XmpArray : XmpValueBase, IXmlValue
    {
        private readonly string root;
        private readonly List<string> items;

        /// <summary>
        /// Initializes new instance of <see cref="XmpArray"/> class.
        /// </summary>
        /// <param name="type">Array type</param>
        /// <param name="items">Items to store in array</param>
        public XmpArray(XmpArrayType type, string[] items)
        {
            root = type.Root();
            // A null array is stored as an empty list. The list is a copy, so later changes to the
            // caller's array do not reach it.
            this.items = items == null ? new List<string>() : new List<string>(items);
        }

        /// <summary>
        /// Builds a new array on every call, so changing the returned array never alters the stored
        /// items.
        /// </summary>
        public string[] Values
        {
            get
            {
                var newItems = new List<string>();
                foreach (var str in items)
                {
                    string value = (string)str.Clone();
                    newItems.Add(value);
                }

                return newItems.ToArray();
            }
        }

        /// <summary>
        /// Adds item to the array.
        /// </summary>
        /// <param name="item">Iteam to add</param>
        public void AddItem(string item)
        {
            items.Add(item);
        }

        /// <summary>
        /// Gets the XML value of the array.
        /// </summary>
        /// <returns>XML represented array</returns>
        public string GetXmlValue()
        {
            // Only item text is XML-encoded; the root name is appended as given. An empty list
            // gives just the opening and closing root tags.
            var builder = new StringBuilder(Resources.Values.StartElement);
            builder.Append(root);
            builder.Append('>');
            foreach (var str in items)
            {
                builder.AppendFormat(Resources.Values.StartItem, Resources.Values.Language);
                builder.Append(Helper.XmlExtensions.EncodeXmlString(str));
                builder.AppendFormat(Resources.Values.EndTag, Resources.Values.Language);
            }

            builder.Append(Resources.Values.EndElement);
            builder.Append(root);
            builder.Append('>');
            return builder.ToString();
        }

        /// <summary>
        /// Converts array to string.
        /// </summary>
        /// <returns>String which represents array</returns>
        public override string ToString()
        {
            // Every item, including the last, is followed by ", ". For root R with items a and b
            // this gives "[R]: a, b, ", and with no items "[R]: ". XmpComplexType.GetValue and its
            // rendering use this text.
            var builder = new StringBuilder("[" + root + "]: ");
            foreach (var str in items)
            {
                builder.AppendFormat("{0}, ", str);
            }

            return builder.ToString();
        }
    }
}
