using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Xmp.Types;
using System.Text;
using System.Linq;
using GalnoRas.Metadata.Xmp.Types.Complex;
using GalnoRas.Metadata.Xmp.Types.Basic;
using GalnoRas.Metadata.Xmp.Types.Derived;
using GalnoRas.Metadata.Properties;

namespace GalnoRas.Metadata.Xmp
{
    /// <summary>
    /// Represents an XML extension modeled after the XMP.
    /// </summary>
    public class XmpPackage : IEnumerable<KeyValuePair<string, XmpValueBase>>, IXmlValue
    {
        /// <summary>
        /// The qualifying prefix of the namespace for the package.
        /// </summary>
        protected readonly string prefix;

        /// <summary>
        /// The namespace for the package.
        /// </summary>
        protected readonly string namespaceUri;

        /// <summary>
        /// The list of properties associated with the package.
        /// </summary>
        protected Dictionary<string, XmpValueBase> properties;

        /// <summary>
        /// The prefixes for foreign schemes.
        /// </summary>
        private readonly Dictionary<string, string> customNamespaces;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPackage"/> class.
        /// </summary>
        public XmpPackage(string prefix, string namespaceUri)
        {
            this.prefix = prefix;
            this.namespaceUri = namespaceUri;

            // Keys compare case-insensitively, so "Title" and "title" address one property. This
            // holds for the indexer, ContainsKey, Remove and AddAll.
            this.properties = new Dictionary<string, XmpValueBase>(StringComparer.OrdinalIgnoreCase);
            // Prefixes compare case-insensitively, so re-adding "DC" after "dc" replaces the URI
            // rather than adding a second declaration.
            this.customNamespaces = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets an XML namespace of the package.
        /// </summary>
        public string XmlNamespace
        {
            // Prefix, a colon, then the URI. For example, prefix "a" and URI "urn:b" give
            // "a:urn:b". This is not an xmlns declaration.
            get { return prefix + ':' + this.namespaceUri; }
        }

        /// <summary>
        /// Gets a qualifying prefix of the namespace for the package.
        /// </summary>
        public string Prefix
        {
            get { return this.prefix; }
        }

        /// <summary>
        /// Gets a namespace for the package.
        /// </summary>
        public string NamespaceUri
        {
            get { return this.namespaceUri; }
        }

        /// <summary>
        /// Gets a collection containing the keys of the dictionary.
        /// </summary>
        public virtual Dictionary<string, XmpValueBase>.KeyCollection Keys
        {
            get { return this.properties.Keys; }
        }

        /// <summary>
        /// Gets the property object by name.
        /// </summary>
        /// <param name="key">The name of property.</param>
        /// <returns>Returns property object or null.</returns>
        public virtual XmpValueBase this[string key]
        {
            get
            {
                // verify and prepare parameters
                if (string.IsNullOrEmpty(key))
                    throw new ArgumentNullException(Resources.ParamKey, Resources.ErrXmpEmptyKey);

                // Returns null both for a missing key and for a key stored with a null value;
                // callers cannot tell these apart.
                XmpValueBase value;
                if (this.properties.TryGetValue(key, out value))
                {
                    return value;
                }

                return null;
            }

            // The setter does no key check. A null key throws from the dictionary, an empty key is
            // stored, and a null value is stored as is.
            set { this.properties[key] = value; }
        }

        /// <summary>
        /// Returns the value of property as XML representation.
        /// </summary>
        /// <returns>Returns XML representation of the value or empty string.</returns>
        protected virtual string GetKeyValueAsXml(string key)
        {
            XmpValueBase value;
            // A missing key leaves value null, which produces an empty element such as
            // "<key></key>".
            this.properties.TryGetValue(key, out value);

            string xml = string.Empty;
            bool isArray = false;

            if (value != null)
            {
                // IXmlValue is tested before IXmpType, so a value implementing both is exported
                // through GetXmlValue and is never treated as an array.
                if (value is IXmlValue)
                {
                    xml = ((IXmlValue)value).GetXmlValue();
                }
                else if (value is IXmpType)
                {
                    xml = ((IXmpType)value).GetXmpRepresentation();
                    if (value is XmpComplexType)
                    {
                        XmpComplexType complexType = (XmpComplexType)value;
                        if (complexType.IsArray())
                        {
                            isArray = true;
                        }
                    }
                }
                else
                {
                    // Values of any other kind are exported as their ToString text with XML
                    // escaping.
                    xml = XmlUtils.EncodeXmlText(value.ToString());
                }
            }

            // Only an IXmpType that is an array XmpComplexType gets wrapped. Its item markup goes
            // inside an element named by XmpArray.Seq, with newlines around it.
            if (isArray)
            {
                // single-property array is exported as array itself
                return string.Format(
                    "<{0}><{1}>\n{2}\n</{1}></{0}>", key,
                    XmpArray.Seq, xml);
            }

            // The key is written verbatim as the element name without escaping, so it must already
            // be a valid qualified XML name.
            return string.Format("<{0}>{1}</{0}>", key, xml);
        }

        /// <summary>
        /// Determines if the package contains a specific key.
        /// </summary>
        /// <param name="key">The key to locate in the package.</param>
        /// <returns>True, if contains key.</returns>
        public virtual bool ContainsKey(string key)
        {
            return this.properties.ContainsKey(key);
        }

        /// <summary>
        /// Adds new or replaces existing property with the specified property name and string value.
        /// </summary>
        /// <param name="key">The name of the descriptor.</param>
        /// <param name="value">The property value.</param>
        public virtual void AddValue(string key, string value)
        {
            // Keys are validated here because the indexer setter that SetXmpTypeValue reaches does
            // not check them.
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException(Resources.ErrXmpEmptyKey);

            SetXmpTypeValue(key, new XmpText(value));
        }

        /// <summary>
        /// Adds new or replaces existing property with the specified property name and integer value.
        /// </summary>
        /// <param name="key">The name of the descriptor.</param>
        /// <param name="value">The property value.</param>
        public virtual void AddValue(string key, int value)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException(Resources.ErrXmpEmptyKey);

            SetXmpTypeValue(key, new XmpInteger(value));
        }

        /// <summary>
        /// Adds new or replaces existing property with the specified property name and boolean value.
        /// </summary>
        /// <param name="key">The name of the descriptor.</param>
        /// <param name="value">The property value.</param>
        public virtual void AddValue(string key, bool value)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException(Resources.ErrXmpEmptyKey);

            SetXmpTypeValue(key, new XmpBoolean(value));
        }

        /// <summary>
        /// Adds new or replaces existing property with the specified property name and date value.
        /// </summary>
        /// <param name="key">The name of the descriptor.</param>
        /// <param name="value">The property value.</param>
        public virtual void AddValue(string key, DateTime value)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException(Resources.ErrXmpEmptyKey);

            SetXmpTypeValue(key, new XmpDate(value));
        }

        /// <summary>
        /// Removes a property from the package.
        /// </summary>
        /// <param name="key">The name of property.</param>
        /// <returns>True, if a property was removed; otherwise, false.</returns>
        public virtual bool Remove(string key)
        {
            // A null key throws from ContainsKey. A missing key returns false without changing
            // anything.
            if (this.properties.ContainsKey(key))
            {
                return this.properties.Remove(key);
            }

            return false;
        }

        /// <summary>
        /// Removes all properties from the package.
        /// </summary>
        public virtual void Clear()
        {
            this.properties.Clear();
        }

        /// <summary>
        /// Adds new or replaces existing property with the specified property name and <see cref="LangAlt"/> value.
        /// </summary>
        /// <param name="key">The name of the descriptor.</param>
        /// <param name="langAlt">The language alternative.</param>
        public void SetLangAlt(string key, LangAlt langAlt)
        {
            // Only the value is checked; the key goes unchecked to the indexer setter, so an empty
            // key is accepted.
            if (langAlt == null)
                throw new ArgumentNullException(Resources.ErrXmpLangAltNull);

            SetTextProperty(key, langAlt);
        }

        /// <summary>
        /// Adds new or replaces existing property with the specified property name and <see cref="XmpArray"/> value.
        /// Warning: XmpArray must be non empty.
        /// </summary>
        /// <param name="key">The name of the descriptor.</param>
        /// <param name="array">The array value.</param>
        public void SetArray(string key, XmpArray array)
        {
            // Only null is rejected here; an empty array is stored without complaint.
            if (array == null)
                throw new ArgumentNullException(Resources.ErrXmpArrayNull);

            SetTextProperty(key, array);
        }

        /// <summary>
        /// Adds new or replaces existing property with the specified property name and <see cref="XmpTypeBase"/> value.
        /// </summary>
        /// <param name="key">The name of the descriptor.</param>
        /// <param name="value">The property value implementing arbitrary XMP type.</param>
        public virtual void SetXmpTypeValue(string key, XmpTypeBase value)
        {
            // No key validation; a null value is stored and later exports as an empty element.
            this[key] = value;
        }

        /// <summary>
        /// Adds new or replaces existing property with the specified property name and <see cref="XmpComplexType"/> value.
        /// </summary>
        /// <param name="key">The name of the descriptor.</param>
        /// <param name="value">The property value implementing complex type.</param>
        public virtual void SetXmpComplexTypeValue(string key, XmpComplexType value)
        {
            this[key] = value;
        }


        /// <summary>
        /// Gets a System.Type of descriptor node content.
        /// </summary>
        /// <param name="key">The name of the property.</param>
        /// <returns>
        /// <para>Returns system type of the property.</para>
        /// <para>For custom properties returns its form type - typeof(<see cref="IXmlValue"/>), typeof(<see cref="XmpComplexType"/>),
        /// typeof(<see cref="LangAlt"/>), typeof(<see cref="XmpArray"/>), typeof(<see cref="XmpTypeBase"/>).</para>
        /// <para>Returns null, if a property is empty.</para>
        /// </returns>
        public Type GetNodeType(string key)
        {
            // verify and prepare parameters
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException(Resources.ParamKey, Resources.ErrXmpEmptyKey);

            // A missing key throws instead of returning null. Null is returned only for a key
            // stored with a null value.
            if (!this.properties.ContainsKey(key))
                throw new ArgumentException(Resources.ErrXmpValueMissing);

            XmpValueBase value;
            if (!this.properties.TryGetValue(key, out value))
                return null;

            if (value == null)
                return null;

            // XmpArray and LangAlt are tested before the broader interface and base-type checks so
            // that they report their own types.
            if (value is XmpArray)
                return typeof(XmpArray);

            if (value is LangAlt)
                return typeof(LangAlt);

            if (value is IXmlValue)
                return typeof(IXmlValue);

            if (value is XmpComplexType)
                return typeof(XmpComplexType);

            if (value is XmpTypeBase)
                return typeof(XmpTypeBase);

            return value.GetType();
        }

        /// <summary>
        /// Returns string representation of the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public virtual string GetXmlValue()
        {
            string key = null;
            StringBuilder result = new StringBuilder();
            // Properties come out in dictionary order. Each one is preceded by "\n", so a
            // non-empty result starts with a newline and an empty package yields "".
            foreach (string currentKey in this.Keys)
            {
                key = currentKey;

                result.Append('\n');
                string xml = this.GetKeyValueAsXml(key);
                result.Append(xml);
            }

            return result.ToString();
        }

        /// <summary>
        /// Return an enumerator instance.
        /// </summary>
        /// <returns>Returns an enumerator instance.</returns>
        public IEnumerator<KeyValuePair<string, XmpValueBase>> GetEnumerator()
        {
            return this.properties.GetEnumerator();
        }

        /// <summary>
        /// Return an enumerator instance.
        /// </summary>
        /// <returns>Returns an enumerator instance.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Gets a text property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <returns>Returns a string value or null.</returns>
        internal string GetTextProperty(string id)
        {
            // The indexer throws for a null or empty id. A missing key or a non-XmpText value
            // returns null.
            XmpValueBase value = this[id];
            if (value == null)
                return null;

            if (value is XmpText)
            {
                XmpText text = (XmpText)value;
                return text.Value;
            }

            return null;
        }

        /// <summary>
        /// Gets a text array property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <returns>Returns a text array, an empty array if the property is missing, or null.</returns>
        internal string[] GetTextArrayProperty(string id)
        {
            XmpValueBase value = this[id];
            // A missing property gives an empty array, but a present non-array value gives null,
            // so null means the type is wrong, not that the property is absent.
            if (value == null)
                return new string[0];

            if (value is XmpArray)
            {
                XmpArray array = (XmpArray)value;
                return array.Values;
            }

            return null;
        }

        /// <summary>
        /// Gets a boolean property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <returns>Returns a boolean value or false.</returns>
        internal bool GetBooleanProperty(string id)
        {
            XmpValueBase value = this[id];
            // Missing, non-boolean and stored false all return false.
            if (value == null)
                return default(bool);

            if (value is XmpBoolean)
            {
                XmpBoolean boolean = (XmpBoolean)value;
                return boolean.Value;
            }

            return default(bool);
        }

        /// <summary>
        /// Gets an integer property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <returns>Returns an integer value or null.</returns>
        internal int? GetIntegerProperty(string id)
        {
            XmpValueBase value = this[id];
            if (value == null)
                return null;

            if (value is XmpInteger)
            {
                XmpInteger integer = (XmpInteger)value;
                return (int)integer.Value;
            }

            return null;
        }

        /// <summary>
        /// Gets a date property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <returns>Returns a date value or null.</returns>
        internal DateTime? GetDateProperty(string id)
        {
            XmpValueBase value = this[id];
            if (value == null)
                return null;

            if (value is XmpDate)
            {
                XmpDate date = (XmpDate)value;
                return date.Value;
            }

            return null;
        }

        /// <summary>
        /// Gets a language alternative property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <returns>Returns a LangAlt instance or null.</returns>
        internal LangAlt GetLangAltProperty(string id)
        {
            XmpValueBase value = this[id];
            if (value == null)
                return null;

            if (value is LangAlt)
            {
                LangAlt result = (LangAlt)value;
                return result;
            }

            return null;
        }

        /// <summary>
        /// Sets a text property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <param name="value">The property value.</param>
        internal void SetTextProperty(string id, XmpValueBase value)
        {
            // Despite the name, this stores any XmpValueBase; the typed overloads below only wrap
            // their argument before calling it.
            this[id] = value;
        }

        /// <summary>
        /// Sets a text property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <param name="value">The text.</param>
        internal void SetTextProperty(string id, string value)
        {
            SetTextProperty(id, new XmpText(value));
        }

        /// <summary>
        /// Sets a boolean property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <param name="value">The boolean value.</param>
        internal void SetTextProperty(string id, bool value)
        {
            SetTextProperty(id, new XmpBoolean(value));
        }

        /// <summary>
        /// Sets an integer property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <param name="value">The integer value.</param>
        internal void SetTextProperty(string id, int value)
        {
            SetTextProperty(id, new XmpInteger(value));
        }

        /// <summary>
        /// Sets a date property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <param name="value">The date value.</param>
        internal void SetTextProperty(string id, DateTime value)
        {
            SetTextProperty(id, new XmpDate(value));
        }

        /// <summary>
        /// Sets a text array property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <param name="value">The text array.</param>
        /// <param name="arrayType">The array type.</param>
        internal void SetTextArrayProperty(string id, string[] value, XmpArrayType arrayType)
        {
            this.SetArray(id, new XmpArray(arrayType, value));
        }

        /// <summary>
        /// Sets a GUID based property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <param name="value">The GUID as string.</param>
        /// <remarks>
        /// If <paramref name="value"/> is not a valid GUID, sets it a plain text.
        /// </remarks>
        internal void SetGuidProperty(string id, string value)
        {
            // XmpGuid rejects input with ArgumentException or a subclass such as
            // ArgumentNullException. The raw string is then kept as XmpText, so the value is not
            // lost.
            try
            {
                this.SetXmpTypeValue(id, new XmpGuid(value));
            }
            catch (ArgumentException)
            {
                this.SetXmpTypeValue(id, new XmpText(value));
            }
        }

        /// <summary>
        /// Sets a date property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <param name="value">The text representation of the date, compliant with W3C-DTF rules.</param>
        internal void SetDateProperty(string id, string value)
        {
            try
            {
                // Text that XmpDate rejects with ArgumentException is kept as plain XmpText
                // instead.
                this.SetXmpTypeValue(id, new XmpDate(value));
            }
            catch (ArgumentException)
            {
                this.SetXmpTypeValue(id, new XmpText(value));
            }
        }

        /// <summary>
        /// Sets an integer based property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <param name="value">The text representation of integer value.</param>
        /// <remarks>
        /// If <paramref name="value"/> is not a valid integer, sets it a plain text.
        /// </remarks>
        internal void SetIntegerProperty(string id, string value)
        {
            try
            {
                // Text that XmpInteger rejects with ArgumentException is kept as plain XmpText
                // instead.
                this.SetXmpTypeValue(id, new XmpInteger(value));
            }
            catch (ArgumentException)
            {
                this.SetXmpTypeValue(id, new XmpText(value));
            }
        }

        /// <summary>
        /// Sets a boolean based property.
        /// </summary>
        /// <param name="id">The name of property.</param>
        /// <param name="value">The text representation of boolean value.</param>
        internal void SetBooleanProperty(string id, string value)
        {
            try
            {
                // Text that XmpBoolean rejects with ArgumentException is kept as plain XmpText
                // instead.
                this.SetXmpTypeValue(id, new XmpBoolean(value));
            }
            catch (ArgumentException)
            {
                this.SetXmpTypeValue(id, new XmpText(value));
            }
        }

        /// <summary>
        /// Adds information about new custom namespace.
        /// </summary>
        /// <param name="prefix">The prefix (like 'dc').</param>
        /// <param name="uri">The URI.</param>
        internal void AddCustomNamespace(string prefix, string uri)
        {
            // verify and prepare parameters
            if (string.IsNullOrEmpty(prefix))
                throw new ArgumentNullException(Resources.ErrEmptyNamespacePrefix);

            if (string.IsNullOrEmpty(uri))
                throw new ArgumentNullException(Resources.ErrEmptyNamespaceUri);

            // A later registration of the same prefix replaces the earlier URI.
            this.customNamespaces[prefix] = uri;
        }

        /// <summary>
        /// Gets XML representation of additional namespaces that were declared by anyone (e.g. some plugins).
        /// </summary>
        /// <returns>Returns XML representation of custom namespaces.</returns>
        internal string GetCustomNamespaceDeclaration()
        {
            // With no custom namespaces nothing is emitted, not even the x declaration.
            if (this.customNamespaces.Count == 0)
                return string.Empty;

            // Whenever any custom namespace exists, the x declaration comes first. For example,
            // prefix "a" with "urn:b" gives "xmlns:x='adobe:ns:meta/' xmlns:a='urn:b'". URIs are
            // written inside single quotes without escaping.
            StringBuilder result = new StringBuilder("xmlns:x='adobe:ns:meta/'");
            foreach (KeyValuePair<string, string> item in this.customNamespaces)
            {
                result.Append(string.Format(" xmlns:{0}='{1}'", item.Key, item.Value));
            }

            return result.ToString();
        }

        /// <summary>
        /// Adds all values from another property collection.
        /// </summary>
        /// <param name="source">The source collection.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="source"/> equals null.</exception>
        internal void AddAll(XmpPackage source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(Resources.ErrParamNull);
            }

            foreach (var pair in source)
            {
                // property value already exists and must not be overwritten.
                if (this.ContainsKey(pair.Key))
                    continue;

                this[pair.Key] = pair.Value;
            }
        }
    }
}
