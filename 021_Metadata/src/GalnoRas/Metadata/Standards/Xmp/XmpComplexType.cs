/*
 * Holds an XMP structure as two maps: property path to property, and namespace prefix to URI.
 * Every typed write wraps its value in an XMP value object (text, integer, real, boolean, date,
 * array, rational or nested structure). It then goes through the private SetValue(string,
 * XmpValueBase), which stores it via the base container and calls ResetPackages for non-null
 * values. Typed reads look the path up in GetPropertyMap and convert through one shared
 * XmpValueConverter, returning null when the path is absent. Raw Add* writes first resolve a
 * prefix for the namespace, reusing one already bound to that URI.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
	/// <summary>
    /// Represents complex type XMP metadata. 
    /// </summary>
    public class XmpComplexType : XmpMetadataContainer 
    {
        /// <summary>
        /// Prefixes and related namespaces.
        /// </summary>
        private IDictionary<string, string> _namespaces;

        /// <summary>
        /// Value converter.
        /// </summary>
        private readonly XmpValueConverter _valueConverter = new XmpValueConverter();

        /// <summary>
        /// Keyed by full property path; GetPropertyMap returns this same instance, which every
        /// getter, Clone and GetXmpRepresentation read.
        /// </summary>
        private Dictionary<string, MetadataProperty> _properties;

        /// <summary>
        /// Initializes a new instance of <see cref="XmpComplexType" /> class.
        /// </summary>
        internal XmpComplexType()
        {
            // Both maps start empty; the prefix constructor seeds one namespace binding on top of
            // this.
            _namespaces = new Dictionary<string, string>();
            _properties = new Dictionary<string, MetadataProperty>();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="XmpComplexType" /> class.
        /// </summary>
        /// <param name="prefix">Namespace prefix.</param>
        /// <param name="namespaceUri">Namespace URI.</param>
        internal XmpComplexType(string prefix, string namespaceUri) : this()
        {
            ArgumentGuard.ThrowIfNullOrEmpty(prefix, nameof(prefix));
            ArgumentGuard.ThrowIfNullOrEmpty(namespaceUri, nameof(namespaceUri));

            // The dictionary is still empty after this(), so Add cannot meet a duplicate key here.
            _namespaces.Add(prefix, namespaceUri);
        }

        internal override IDictionary<string, MetadataProperty> GetPropertyMap()
        {
            return _properties;
        }

        ///<exclude />
        public override string GetXmpRepresentation()
        {
            var buf = new StringBuilder();
            // Properties are appended in dictionary enumeration order with no separator between
            // them, so an empty map yields an empty string.
            foreach (var property in GetPropertyMap().Values)
            {
                if (property != null)
                    buf.Append(XmpHelper.FormatXmpProperty(property));
            }

            return buf.ToString();
        }

        ///<summary>
        /// Returns a string that represents the current object.
        ///</summary>
        ///<returns>
        /// A string that represents the current object.
        ///</returns>
        public override string ToString()
        {
            return GetXmpRepresentation();
        }

        #region Metadata
        /// <summary>
        /// Gets namespace URI with specified prefix. 
        /// </summary>
        /// <param name="prefix">Namespace prefix.</param>
        /// <returns>Namespace URI.</returns>        
        public string GetNamespaceUri(string prefix)
        {
            // An unknown prefix gives null, while a null prefix makes ContainsKey throw
            // ArgumentNullException.
            return _namespaces.ContainsKey(prefix) ? _namespaces[prefix] : null;
        }
        #endregion

        #region Write values

        internal virtual void SetText(string propertyPath, string value)
        {
            var text = new XmpText(value);
            SetValue(propertyPath, text);
        }

        internal void SetValue(string propertyPath, XmpRational value)
        {
            // The cast selects the private XmpValueBase overload; without it this call would
            // resolve to itself and recurse forever.
            SetValue(propertyPath, (XmpValueBase)value);
        }

        internal void SetValue(string propertyPath, int value)
        {   
            var integer = new XmpInteger(value);
            SetValue(propertyPath, integer);
        }
        
        internal void SetValue(string propertyPath, double value)
        {
            var real = new XmpReal(value);
            SetValue(propertyPath, real);
        }

        internal void SetValue(string propertyPath, string[] values, XmpArrayType type)
        {
            // Builds one array value from the strings and the given array type, then stores it
            // like any other value.
            SetValue(propertyPath, (XmpValueBase)XmpArray.From(values, type));
        }

        internal void SetValue(string propertyPath, bool value)
        {
            var boolean = new XmpBoolean(value);
            SetValue(propertyPath, boolean);
        }

        internal void SetValue(string propertyPath, XmpComplexType value)
        {
            // The nested structure is wrapped in XmpComplexTypeValue so it is stored and
            // serialized like any other value.
            SetValue(propertyPath, new XmpComplexTypeValue(value));
        }

        internal void SetValue(string propertyPath, int? value)
        {
            // A null is stored as a null value, which also skips ResetPackages; the cast is needed
            // because a bare null would be ambiguous among these overloads.
            if (value != null)
                SetValue(propertyPath, value.Value);
            else
                SetValue(propertyPath, (XmpValueBase) null);
        }

        internal void SetValue(string propertyPath, bool? value)
        {
            if (value != null)
                SetValue(propertyPath, value.Value);
            else
                SetValue(propertyPath, (XmpValueBase) null);
        }

        internal void SetValue(string propertyPath, double? value)
        {
            if (value != null)
                SetValue(propertyPath, value.Value);
            else
                SetValue(propertyPath, (XmpValueBase) null);
        }

        internal void SetValue(string propertyPath, DateTime? value)
        {
            // A null format makes XmpDate fall back to Iso8601Format, yyyy-MM-ddTHH:mm:ss.
            SetValue(propertyPath, value, (string)null);
        }

        internal void SetValue(string propertyPath, DateTime? value, string format)
        {
            if (value != null)
                SetValue(propertyPath, value.Value, format);
            else
                SetValue(propertyPath, (XmpValueBase) null);
        }
        #endregion

        #region Write Raw

        internal override void AddSimpleProperty(string prefix, string propertyPath, string nameSpace, string value)
        {
            // The prefix actually used may differ from the one requested; see GetOrAddNamespace.
            var namespacePrefix = GetOrAddNamespace(prefix, nameSpace);
            SetText(FormatPath(namespacePrefix, propertyPath), value);
        }
        
        internal override void AddArrayProperty(string prefix, string propertyPath, string nameSpace, XmpArray value)
        {
            var namespacePrefix = GetOrAddNamespace(prefix, nameSpace);
            SetValue(FormatPath(namespacePrefix, propertyPath), (XmpValueBase)value);
        }
        
        internal override void AddStructProperty(string prefix, string propertyPath, string nameSpace, XmpComplexType value)
        {
            var namespacePrefix = GetOrAddNamespace(prefix, nameSpace);
            SetValue(FormatPath(namespacePrefix, propertyPath), value);
        }
        #endregion

        #region Raw metadata

        internal sealed override XmpComplexType CreateComplexProperty(string nameSpace, string propertyPath)
        {
            // Subclasses override CreateComplexType to build a typed structure for a known path;
            // if no prefix is bound to this URI, a plain XmpComplexType is returned and the path
            // is not used.
            foreach (var prefix in _namespaces)
            {
                if (prefix.Value != nameSpace)
                {
                    continue;
                }
                
                var typedValue = CreateComplexType(FormatPath(prefix.Key, propertyPath));
                return typedValue;    
            }
            
            return new XmpComplexType();
        }

        internal virtual XmpComplexType CreateComplexType(string propertyPath)
        {
            return new XmpComplexType();
        }

        private void SetValue(string propertyPath, DateTime value, string format)
        {
            var date = new XmpDate(value, format);
            SetValue(propertyPath, date);
        }

        private string GetOrAddNamespace(string prefix, string nameSpace)
        {
            // An existing binding for the same URI wins, so the requested prefix is ignored in
            // that case.
            foreach (var item in _namespaces)
            {
                if (item.Value != nameSpace)
                {
                    continue;
                }

                return item.Key;
            }

            // Example: requesting "dc" for a new URI while "dc" and "dc2" are taken tries "dc2",
            // then binds and returns "dc22".
            while (_namespaces.ContainsKey(prefix))
            {
                prefix += "2";
            }

            _namespaces[prefix] = nameSpace;

            return prefix;
        }

        internal string GetValue2(string propertyPath)
        {
            // A missing path gives null; otherwise the stored value is read through
            // ToClass<string>.
            if (!GetPropertyMap().ContainsKey(propertyPath))
            {
                return null;
            }

            return GetPropertyMap()[propertyPath].Value.ToClass<string>();
        }

        internal string[] GetArrayValue(string propertyPath)
        {
            if (!GetPropertyMap().ContainsKey(propertyPath))
            {
                return null;
            }

            // The stored value is read as a string array through ToArray<string>.
            return GetPropertyMap()[propertyPath].Value.ToArray<string>();
        }

        internal int? GetIntValue(string propertyPath)
        {
            if (!GetPropertyMap().ContainsKey(propertyPath))
            {
                return null;
            }

            // The cast holds for values written by this class, since the private SetValue only
            // stores XmpValueBase instances.
            return _valueConverter.AsInteger((XmpValueBase)GetPropertyMap()[propertyPath].Value);
        }

        internal double? GetDoubleValue(string propertyPath)
        {
            if (!GetPropertyMap().ContainsKey(propertyPath))
            {
                return null;
            }

            return _valueConverter.AsReal((XmpValueBase)GetPropertyMap()[propertyPath].Value);
        }

        internal XmpRational GetRationalValue(string propertyPath)
        {
            if (!GetPropertyMap().ContainsKey(propertyPath))
            {
                return null;
            }

            return _valueConverter.AsRational((XmpValueBase)GetPropertyMap()[propertyPath].Value);
        }

        internal bool? GetBoolValue(string propertyPath)
        {
            if (!GetPropertyMap().ContainsKey(propertyPath))
            {
                return null;
            }

            return _valueConverter.AsBoolean((XmpValueBase)GetPropertyMap()[propertyPath].Value);
        }

        internal DateTime? GetDateValue(string propertyPath)
        {
            if (!GetPropertyMap().ContainsKey(propertyPath))
            {
                return null;
            }

            return _valueConverter.AsDate((XmpValueBase)GetPropertyMap()[propertyPath].Value);
        }
        #endregion

        /// <summary>
        /// The clone gets its own copies of the dictionaries, so setting or removing a property on
        /// either is not seen by the other. With the base CreateEmptyCopy, a new plain structure is used.
        /// </summary>
        internal XmpComplexType Clone()
        {
            // CreateEmptyCopy returns this unless a subclass overrides it; without the
            // ReferenceEquals check, Clone would return this same object with its own dictionaries
            // swapped for copies.
            var clone = CreateEmptyCopy();
            if (ReferenceEquals(clone, this))
                clone = new XmpComplexType();
            clone._namespaces = new Dictionary<string, string>(_namespaces);
            // The dictionary copy shares the MetadataProperty objects, so only adding, replacing
            // or removing entries stays separate between the two.
            clone._properties = new Dictionary<string, MetadataProperty>(_properties);
            return clone;
        }

        internal void SetIntegerOrText(string key, string value)
        {
            try
            {
                // If the constructor throws ArgumentException or a subclass such as
                // ArgumentNullException, the raw string is stored as text, so the value is kept
                // either way.
                SetValue(key, new XmpInteger(value));
            }
            catch (ArgumentException)
            {
                SetValue(key, new XmpText(value));
            }
        }

        internal void SetRealOrText(string key, string value)
        {
            try
            {
                // Same fallback as SetIntegerOrText, here for real numbers.
                SetValue(key, new XmpReal(value));
            }
            catch (ArgumentException)
            {
                SetValue(key, new XmpText(value));
            }
        }

        internal void SetRationalOrText(string key, string value)
        {
            try
            {
                // Same fallback, for rationals.
                SetValue(key, new XmpRational(value));
            }
            catch (ArgumentException)
            {
                SetValue(key, new XmpText(value));
            }
        }

        internal void SetDateOrText(string key, string value)
        {
            try
            {
                // Same fallback, for dates.
                SetValue(key, new XmpDate(value));
            }
            catch (ArgumentException)
            {
                SetValue(key, new XmpText(value));
            }
        }

        internal virtual XmpComplexType CreateEmptyCopy()
        {
            // Returning this tells Clone that no subclass copy exists, so Clone builds a plain
            // XmpComplexType.
            return this;
        }

        private void SetValue(string propertyPath, XmpValueBase value)
        {
            // The cast to PropertyValue selects the base class overload; null and null-valued
            // entries are still stored but skip ResetPackages.
            base.SetValue(propertyPath, (PropertyValue)value);

            if (value != null && !value.IsNullValue())
                ResetPackages(value);
        }
    }
}
