/*
 * Keeps XMP properties whose names all carry this package's prefix and turns them into XMP text.
 * Every typed Set overload wraps its value in an XMP value object and funnels into
 * SetOrUpdateProperty. That method checks the name, stores the property in the inherited property
 * map and records the change, or removes the entry when the value is null. The internal getters
 * read the raw stored value and convert it with one shared XmpValueConverter, returning null when
 * the value is missing. The "OrText" setters first try a typed value and fall back to plain text
 * when that fails. GetXmpRepresentation and GetSerializedText produce the property markup and the
 * namespace declarations that go with it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using GalnoRas.Metadata.Common;


namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// XMP package provides a flexible metadata container which can hold arbitrary XMP metadata using a namespace and prefix.
    /// </summary>
    public partial class XmpPackage : XmpMetadataContainer
    {
        #region Members

        /// <summary>
        /// Shared by the typed getters to convert stored values; it is created once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly XmpValueConverter _serializer;

        private string _prefix;
        private string _namespaceUri;
        #endregion

        /// <summary>
        /// Both arguments must be non-empty. The prefix is fixed for the life of the package, and
        /// ValidateName later requires every stored name to be "prefix:local" with exactly this
        /// prefix.
        /// </summary>
        public XmpPackage(string prefix, string namespaceUri)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(prefix, "prefix");
            ArgumentGuard.ThrowIfNullOrEmpty(namespaceUri, "namespaceUri");

            Prefix = prefix;
            NamespaceUri = namespaceUri;

            _serializer = new XmpValueConverter();
        }


        /// <summary>
        /// Gets the prefix of the namespace used to write metadata within the package.
        /// </summary>
        public string Prefix
        {
            get { return _prefix; }
            private set { _prefix = value; }
        }

        /// <summary>
        /// Gets the namespace URI used to write metadata within the package.
        /// </summary>
        public string NamespaceUri
        {
            get { return _namespaceUri; }
            private set { _namespaceUri = value; }
        }

        /// <summary>
        /// Gets full namespace definition (Prefix + NamespaceUri).
        /// </summary>
        /// <seealso cref="Prefix"/>
        /// <seealso cref="NamespaceUri"/>
        public string XmlNamespace
        {
            // The two parts are joined with no separator, so prefix "x" and URI "urn:a" give
            // "xurn:a".
            get { return Prefix + NamespaceUri; }
        }


        /// <summary>
        /// Sets the value of the metadata property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public virtual void Set(string name, string value)
        {
            // The name is checked here so an empty name fails before the XmpText is built; storing
            // then goes through the XmpValueBase overload.
            ArgumentGuard.ThrowIfNullOrEmpty(name, "name");
            Set(name, new XmpText(value));
        }

        /// <summary>
        /// Sets the value of the metadata property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public void Set(string name, int value)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(name, "name");
            Set(name, new XmpInteger(value));
        }

        /// <summary>
        /// Sets the value of the metadata property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public void Set(string name, bool value)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(name, "name");
            Set(name, new XmpBoolean(value));
        }

        /// <summary>
        /// Sets the value of the metadata property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public void Set(string name, DateTime value)
        {
            // Passes a null format; InternalSet does the name check, so this overload needs none
            // of its own.
            InternalSet(name, value, null);
        }

        /// <summary>
        /// Sets the value of the metadata property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public void Set(string name, double value)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(name, "name");
            Set(name, new XmpReal(value));
        }

        /// <summary>
        /// Removes the metadata property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns><c>true</c> if the specified property is removed; otherwise, <c>false</c>.</returns>
        public bool Remove(string name)
        {
            return RemoveValue(name);
        }

        /// <summary>
        /// Removes all metadata properties.
        /// </summary>
        public void Clear()
        {
            ClearProperties();
        }

        /// <summary>
        /// Sets the value of the metadata property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public void Set(string name, XmpValueBase value)
        {
            // A null value is how a caller deletes a property: Set(name, (XmpValueBase)null)
            // removes the entry instead of storing anything.
            if (value != null)
            {
                // Even with a non-null value, SetOrUpdateProperty can still remove the entry when
                // the value reports IsNullValue.
                SetOrUpdateProperty(CreateProperty(name, value));
            }
            else
            {
                Remove(name);
            }
        }

        /// <summary>
        /// Sets the value of the metadata property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public virtual void Set(string name, XmpComplexType value)
        {
            // There is no null check here, unlike the XmpValueBase overload. Whether the property
            // is stored or removed is left to the null check in SetOrUpdateProperty.
            SetOrUpdateProperty(CreateProperty(name, new XmpComplexTypeValue(value)));
        }

        /// <summary>
        /// Sets the value of the metadata property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public virtual void Set(string name, XmpArray value)
        {
            // The cast selects the XmpValueBase overload, so a null array removes the property.
            // Without it, overload resolution would pick this method again and recurse forever.
            Set(name, (XmpValueBase)value);
        }

        /// <summary>
        /// Gets the XMP representation of the metadata.
        /// </summary>
        /// <returns>XMP metadata.</returns>
        public override string GetXmpRepresentation()
        {
            StringBuilder sb = new StringBuilder();
            // Properties are emitted in the map's enumeration order, one formatted fragment per
            // property with no separator added between them.
            foreach (string key in GetPropertyMap().Keys)
            {
                var property = GetPropertyMap()[key];
                if (property == null)
                    continue;
                // Entries with no value or a null value add nothing, so a package holding only
                // such entries yields an empty string.
                if (property.Value != null && !property.Value.IsNullValue())
                {
                    string raw = XmpHelper.FormatXmpProperty(property);
                    sb.Append(raw);
                }
            }
            return sb.ToString();
        }

        internal string GetString(string name)
        {
            return GetValue(name).ToClass<string>();
        }

        internal T[] GetArray<T>(string name)
        {
            // A stored value that is not an XmpArray gives null, the same as a missing property.
            var value = this.GetPropertyValue(name) as XmpArray;
            if (value != null)
                return value.ToPlatformArray<T>();
            return null;
        }

        internal bool? GetBoolean(string name)
        {
            // GetPropertyValue returns null for a missing name, and the cast keeps it null. A
            // stored value of another PropertyValue type makes the cast throw
            // InvalidCastException.
            return _serializer.AsBoolean((XmpValueBase)this.GetPropertyValue(name));
        }

        internal int? GetInteger(string name)
        {
            return _serializer.AsInteger((XmpValueBase)this.GetPropertyValue(name));
        }

        internal double? GetReal(string name)
        {
            return _serializer.AsReal((XmpValueBase)this.GetPropertyValue(name));
        }

        internal DateTime? GetDate(string name)
        {
            var raw = (XmpValueBase)this.GetPropertyValue(name);
            var parsedResult = _serializer.AsDate(raw);
            if (parsedResult == null)
                return null;
            return parsedResult.Value;
        }

        /// <summary>
        /// Performs the same conversion as GetReal.
        /// </summary>
        internal double? GetDouble(string name)
        {
            return _serializer.AsReal((XmpValueBase)this.GetPropertyValue(name));
        }

        internal XmpRational GetRational(string name)
        {
            return _serializer.AsRational((XmpValueBase)this.GetPropertyValue(name));
        }

        internal XmpLangAlt GetLangAlt(string name)
        {
            var value = this.GetPropertyValue(name);
            return value as XmpLangAlt;
        }

        internal T GetComplexValue<T>(string name) where T : XmpComplexType
        {
            // A missing name gives null, and so does a present property whose value reports
            // IsNullValue.
            if (GetPropertyMap().ContainsKey(name))
            {
                var value = GetPropertyMap()[name];
                if (!value.Value.IsNullValue())
                    return value.Value.ToClass<T>();
            }
            return null;
        }

        internal void SetStringArray(string name, string[] value, XmpArrayType arrayType)
        {
            // The array is built with the requested array type and then stored through Set(string,
            // XmpArray).
            this.Set(name, XmpArray.From(value, arrayType));
        }


        internal void SetDateArray(string name, DateTime[] value, XmpArrayType arrayType)
        {
            this.Set(name, XmpArray.From(value, arrayType));
        }


        internal void SetIntegerArray(string name, int[] value, XmpArrayType arrayType)
        {
            this.Set(name, XmpArray.From(value, arrayType));
        }

        /// <summary>
        /// This int? overload stores an integer despite the method name. A null argument removes
        /// the property instead of storing anything.
        /// </summary>
        internal void SetNullableBoolean(string name, int? value)
        {
            if (value.HasValue)
            {
                this.Set(name, value.Value);
            }
            else
            {
                this.Remove(name);
            }
        }

        internal void SetNullableBoolean(string name, double? value)
        {
            if (value.HasValue)
            {
                this.Set(name, value.Value);
            }
            else
            {
                this.Remove(name);
            }
        }

        internal void SetNullableBoolean(string name, bool? value)
        {
            if (value.HasValue)
            {
                this.Set(name, value.Value);
            }
            else
            {
                this.Remove(name);
            }
        }


        /// <summary>
        /// Stores the date with no explicit format by delegating with a null format.
        /// </summary>
        internal void SetNullableBoolean(string name, DateTime? value)
        {
            SetNullableDateWithFormat(name, value, null);
        }

        /// <summary>
        /// Null removes the property; otherwise the date goes through InternalSet, which checks the
        /// name and applies the format.
        /// </summary>
        internal void SetNullableDateWithFormat(string name, DateTime? value, string format)
        {
            if (value != null)
            {
                InternalSet(name, value.Value, format);
            }
            else
            {
                Remove(name);
            }
        }


        /// <summary>
        /// Any ArgumentException falls back to text, including one thrown by ValidateName inside
        /// Set. For a badly prefixed name, the text Set then throws again, so invalid names still
        /// fail.
        /// </summary>
        internal void SetGuidOrText(string name, string value)
        {
            try
            {
                this.Set(name, new XmpGuid(value));
            }
            catch (ArgumentException)
            {
                this.Set(name, new XmpText(value));
                return;
            }
        }

        internal void SetDateOrText(string name, string value)
        {
            try
            {
                this.Set(name, new XmpDate(value));
            }
            catch (ArgumentException)
            {
                this.Set(name, new XmpText(value));
                return;
            }
        }

        internal void SetIntegerOrText(string name, string value)
        {
            try
            {
                this.Set(name, new XmpInteger(value));
            }
            catch (ArgumentException)
            {
                this.Set(name, new XmpText(value));
                return;
            }
        }

        internal void SetRealOrText(string name, string value)
        {
            try
            {
                this.Set(name, new XmpReal(value));
            }
            catch (ArgumentException)
            {
                this.Set(name, new XmpText(value));
                return;
            }
        }

        internal void SetBooleanOrText(string name, string value)
        {
            try
            {
                this.Set(name, new XmpBoolean(value));
            }
            catch (ArgumentException)
            {
                this.Set(name, new XmpText(value));
                return;
            }
        }

        internal void SetRationalOrText(string name, string value)
        {
            try
            {
                this.Set(name, new XmpRational(value));
            }
            catch (ArgumentException)
            {
                this.Set(name, new XmpText(value));
                return;
            }
        }

        internal void SetArrayValue(string name, XmpArray value)
        {
            // Rebuilds the array item by item with the text converter; see ImplSetArray for the
            // fallback rules.
            ImplSetArray(name, value, DefaultTextFixer);
        }

        internal void SetAlternateArrayValue(string name, XmpArray value)
        {
            ImplSetArray(name, value, DefaultDateFixer);
        }

        internal string GetSerializedText()
        {
            StringBuilder sb = new StringBuilder();
            IDictionary<string, string> declarations = XmpHelper.CollectXmpPrefixes(this);
            foreach (KeyValuePair<string, string> nsDecl in declarations)
            {
                // Uses the invariant culture, and each declaration ends with a space that is
                // trimmed below.
                sb.AppendFormat(CultureInfo.InvariantCulture, "xmlns:{0}=\"{1}\" ", nsDecl.Key, nsDecl.Value);
            }
            // Each declaration is followed by a space, so the last one is trimmed. Two
            // declarations give "xmlns:a=\"x\" xmlns:b=\"y\"". No declarations give an empty string.
            if (sb.Length > 0)
                sb.Length -= 1;
            return sb.ToString();
        }

        internal void CopyPropertiesFrom(XmpPackage metadata)
        {
            ArgumentGuard.ThrowIfNull(metadata, "metadata");
            // Each property is stored through SetOrUpdateProperty, so it must carry this package's
            // prefix. If one fails validation, the properties already copied stay in place.
            foreach (MetadataProperty property in metadata)
            {
                this.SetOrUpdateProperty(property);
            }
        }

        internal override void AddSimpleProperty(string uri, string prefix, string name, string value)
        {
            // The stored key is built from this package's Prefix and the prefix argument. The uri
            // and name arguments do not take part in the key.
            this.Set(FormatPath(Prefix, prefix), value);
        }

        internal override void AddArrayProperty(string uri, string prefix, string name, XmpArray value)
        {
            this.Set(FormatPath(Prefix, prefix), value);
        }

        internal override void AddStructProperty(string uri, string prefix, string name, XmpComplexType value)
        {
            this.Set(FormatPath(Prefix, prefix), value);
        }

        /// <summary>
        /// Sealed so that subclasses customise the created type only through CreateComplexType,
        /// which receives the formatted path.
        /// </summary>
        internal sealed override XmpComplexType CreateComplexProperty(string uri, string prefix)
        {
            return CreateComplexType(FormatPath(Prefix, prefix));
        }


        internal virtual XmpComplexType CreateComplexType(string name)
        {
            // The base version ignores the name and returns an empty complex type.
            return new XmpComplexType();
        }

        /// <summary>
        /// Returns null for an absent name rather than throwing, which the typed getters rely on.
        /// </summary>
        internal PropertyValue GetPropertyValue(string name)
        {
            if (GetPropertyMap().ContainsKey(name))
            {
                return GetPropertyMap()[name].Value;
            }
            return null;
        }

        #region Private

        private void InternalSet(string name, DateTime value, string format)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(name, "name");
            // A null format is passed through to XmpDate unchanged.
            Set(name, new XmpDate(value, format));
        }


        private void SetOrUpdateProperty(MetadataProperty property)
        {
            if (property != null)
            {
                // Validation runs before storing, so a badly named property never enters the map,
                // even when its value is null.
                ValidateName(property.Name);
                if (property.Value != null && !property.Value.IsNullValue())
                {
                    // Assigning by name replaces any existing entry with the same name instead of
                    // adding a duplicate.
                    GetPropertyMap()[property.Name] = property;
                    MarkPropertyChanged(property.Name);
                    ResetPackages(property.Value);
                }
                else
                {
                    // Storing a property whose value is null deletes any existing entry of that
                    // name.
                    Remove(property.Name);
                }
            }
        }

        private void ValidateName(string name)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(name, "name");
            // Empty pieces are dropped. For prefix "dc", "dc:title" gives ["dc","title"] and
            // passes, and so do ":dc:title" and "dc::title". "title" gives one part and "dc:a:b"
            // gives three, so both throw.
            string[] parts = name.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2 || parts[0] != this.Prefix)
            {
                throw new ArgumentException(string.Format("Name have to start with '{0}:' prefix", this.Prefix, ":"));
            }
        }


        /// <summary>
        /// Converts the string form of each item with the given converter and stores a new array of
        /// the same array type. A null array, an empty conversion result or any exception leads to
        /// storing the original value instead.
        /// </summary>
        private void ImplSetArray(string name, XmpArray value, ItemConverter transform)
        {
            try
            {
                if (value != null)
                {
                    string[] raw = value.ToPlatformArray<string>();
                    if (raw != null && raw.Length > 0)
                    {
                        XmpValueBase[] results = new XmpValueBase[raw.Length];
                        for (int i = 0; i < raw.Length; i++)
                        {
                            results[i] = transform(raw[i]);
                        }
                        // The rebuilt array keeps the original ArrayType; only the items are
                        // replaced.
                        this.Set(name, (XmpValueBase)new XmpArray(value.ArrayType, results));
                        return;
                    }
                }
            }
            catch
            {
            }
            // Reached on every fallback path, and a null value here removes the property.
            this.Set(name, (XmpValueBase)value);
        }

        /// <summary>
        /// Turns one item's string form into the value stored in its place in the rebuilt array.
        /// </summary>
        private delegate XmpValueBase ItemConverter(string value);
        #endregion

    }
}
