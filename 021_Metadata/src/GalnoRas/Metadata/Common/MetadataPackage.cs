namespace GalnoRas.Metadata.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The metadata package provides access to the original document metadata.<para />
    /// The metadata package is a collection which stores property-value pairs and provides common methods of working with properties and their values.
    /// </summary>
    /// <example>
    /// The simplest way to open an original document, explore and get all its properties.
    /// <code>
    /// using(var metadata = new Metadata("sample.pdf"))
    /// {
    ///     var root = metadata.GetRootPackage();
    ///     var properties = from property in root
    ///                      where property.Value.Type == PropertyValueType.String
    ///                      select property;
    ///     System.Console.WriteLine(properties.ToString());
    /// }
    /// </code>
    /// </example>
    public abstract partial class MetadataPackage : IEnumerable<MetadataProperty>
    {
        /// <summary>
        /// Returns the type of current metadata package.
        /// </summary>
        /// <value>The metadata type.</value>
        public MetadataType MetadataType { get; private set; }

        /// <summary>
        /// Gets the collection of property names.
        /// </summary>
        /// <value>The collection of property names.</value>
        public IReadOnlyList<string> Keys
        {
            get
            {
                // The same list instance is returned on every read, after being synchronized with
                // the current property names.
                keyList.SynchronizeWith(Dictionary.Keys);
                return keyList;
            }
        }

        /// <summary>
        /// Gets the value of a given property.
        /// If the specified property doesn’t exist, returns null.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The value of the specified property.</returns>
        /// <value>Specified property.</value>
        public MetadataProperty this[string propertyName] => Dictionary.ContainsKey(propertyName) ? Dictionary[propertyName] : null;

        /// <summary>
        /// Obsolete
        /// </summary>
        [Obsolete("This property is obsolete and will be removed in future releases. Please use PropertyDescriptors instead", true)]
        public IReadOnlyList<PropertyDescriptor> KnowPropertyDescriptors
        {
            get { return new ReadOnlyList<PropertyDescriptor>(GetDescriptorMap().Values); }
        }

        /// <summary>
        /// Gets the list of registered property descriptors.
        /// The registered property contain the method for converting the value of a property to an interpreted value.
        /// All other properties receive an interpreted value that is equal to the value of the property.
        /// </summary>
        /// <value>List of registered property descriptors.</value>
        public IReadOnlyList<PropertyDescriptor> PropertyDescriptors
        {
            get { return new ReadOnlyList<PropertyDescriptor>(GetDescriptorMap().Values); }
        }

        internal readonly DiagnosticLog Store;
        private Dictionary<string, PropertyDescriptor> descriptorCache;
        private readonly ReadOnlyList<string> keyList = new ReadOnlyList<string>();

        /// <summary>
        /// Returns a dictionary of property has registered descriptors.
        /// The registered property contain the method for converting the value of a property to an interpreted value.
        /// All other properties receive an interpreted value that is equal to the value of the property.
        /// </summary>
        internal IDictionary<string, PropertyDescriptor> GetDescriptorMap()
        {
            // The map is built once and cached. Later changes to PropertyDescriptorList or
            // NameComparer are not picked up, and a duplicate descriptor name makes Add throw on
            // the first call.
            if (descriptorCache == null)
            {
                descriptorCache = new Dictionary<string, PropertyDescriptor>(NameComparer);
                foreach (var descriptor in PropertyDescriptorList)
                    descriptorCache.Add(descriptor.Name, descriptor);
            }
            return descriptorCache;
        }

        internal MetadataPackage(MetadataType type)
        {
            this.MetadataType = type;
            Store = new DiagnosticLog();
        }

        /// <summary>
        /// Ordinal by default, so names differing only in case are distinct descriptor keys.
        /// </summary>
        internal virtual IEqualityComparer<string> NameComparer
        {
            get
            {
                return StringComparer.Ordinal;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="T:System.Collections.Generic.Dictionary`2" />.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.IEnumerator`1" /> for the <see cref="T:System.Collections.Generic.Dictionary`2" />.
        /// </returns>
        public IEnumerator<MetadataProperty> GetEnumerator()
        {
            return Dictionary.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Determines whether the package contains the specified property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        ///   <c>true</c> if the package contains the specified property; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(string propertyName)
        {
            return Dictionary.ContainsKey(propertyName);
        }

        /// <summary>
        /// Gets the number of properties.
        /// </summary>
        /// <value>The number of properties.</value>
        public int Count => Dictionary.Count;

        /// <summary>
        /// Finds properties that matching the specified condition.
        /// </summary>
        /// <param name="predicate">
        /// The condition of the properties to return.<para />
        /// The predicate is a delegate to a method
        /// that returns true if the property passes all the tests inside the predicate.<para />
        /// The package defined properties are field by field passed
        /// through this predicate and returned if the predicate return value is true.
        /// </param>
        /// <returns>All properties from the package that matched the predicate.</returns>
        /// <example>
        /// Find all integer properties in document root.
        /// <code>
        /// var root = metadata.GetRootPackage();
        /// var properties = root.FindProperties(p =&gt; p.Value.Type == PropertyValueType.Integer);
        /// foreach(var property in properties)
        /// {
        ///     Console.WriteLine(property.Name + ":" + property.Value);
        /// }
        /// </code>
        /// </example>
        public virtual IEnumerable<MetadataProperty> FindProperties(Func<MetadataProperty, bool> predicate)
        {
            // Lazy: the predicate runs while the caller enumerates. Unlike FilterProperties, this
            // also yields properties without a descriptor.
            foreach (var pair in (from property in this where predicate(property) select property))
            {
                yield return pair;
            }
        }

        /// <summary>
        /// Change values of properties that matching the specified condition.
        /// </summary>
        /// <param name="predicate">
        /// The predicate is a delegate to a method
        /// that returns true if the property passes all the tests.</param>
        /// <param name="value">New property value.</param>
        /// <returns>Count of affected properties.</returns>
        public virtual int UpdateProperties(Func<MetadataProperty, bool> predicate, PropertyValue value)
        {
            // Null values are rejected because SetValue treats a null value as removal; use
            // RemoveProperties to drop properties.
            ArgumentGuard.ThrowIfNull(predicate, nameof(predicate));
            ArgumentGuard.ThrowIfNull(value, nameof(value));
            ArgumentGuard.ThrowIfTrue(value.IsNullValue(), CreateArgumentException(nameof(value)));
            var updated = 0;
            // FilterProperties returns only properties that have a descriptor, so the descriptor
            // lookup below cannot miss. The list is built first, so the package is not changed
            // while it is being enumerated.
            foreach (var property in FilterProperties(predicate))
            {
                // The count rises only when the descriptor grants Update and the value, or its
                // interpreted source form, is compatible.
                updated += UpdateDescriptorProperty(GetDescriptorMap()[property.Name], value);
            }
            foreach (var package in GetChildPackages())
            {
                updated += package.UpdateProperties(predicate, value);
            }
            return updated;
        }

        /// <summary>
        /// Remove properties that matching the specified condition.
        /// </summary>
        /// <param name="predicate">
        /// The predicate is a delegate to a method
        /// that returns true if the property passes all the tests.
        /// </param>
        /// <returns>Count of affected properties.</returns>
        public virtual int RemoveProperties(Func<MetadataProperty, bool> predicate)
        {
            ArgumentGuard.ThrowIfNull(predicate, nameof(predicate));
            int removed = 0;
            // The matches are collected into a list first, so removing them does not change the
            // collection being enumerated. Properties without a descriptor are never removed here.
            foreach (var property in FilterProperties(predicate))
            {
                removed += RemoveProperty(property);
            }
            foreach (var subpackage in GetChildPackages())
            {
                removed += subpackage.RemoveProperties(predicate);
            }
            return removed;
        }

        /// <summary>
        /// Add properties from known property descriptors collection that matching the specified condition.
        /// </summary>
        /// <param name="predicate">
        /// The predicate is a delegate to a method
        /// that returns true if the property passes all the tests.
        /// </param>
        /// <param name="value">New property value.</param>
        /// <returns>Count of affected properties.</returns>
        public virtual int AddProperties(Func<MetadataProperty, bool> predicate, PropertyValue value)
        {
            ArgumentGuard.ThrowIfNull(predicate, nameof(predicate));
            ArgumentGuard.ThrowIfNull(value, nameof(value));
            ArgumentGuard.ThrowIfTrue(value.IsNullValue(), CreateArgumentException(nameof(value)));
            var added = 0;
            // The loop goes over descriptors, not stored properties, so only described names can
            // be added. Adding to the package while looping is fine because the descriptor map is
            // a separate dictionary.
            foreach (var addDescriptor in GetDescriptorMap().Values)
            {
                if (!Dictionary.ContainsKey(addDescriptor.Name))
                {
                    added += AddDescriptorProperty(addDescriptor, predicate, value);
                }
            }
            foreach (var subpackage in GetChildPackages())
            {
                added += subpackage.AddProperties(predicate, value);
            }
            return added;
        }

        /// <summary>
        /// Add or change properties that matching the specified condition.
        /// </summary>
        /// <param name="predicate">
        /// The predicate is a delegate to a method
        /// that returns true if the property passes all the tests.</param>
        /// <param name="value">New property value.</param>
        /// <returns>Count of affected properties.</returns>
        public virtual int SetProperties(Func<MetadataProperty, bool> predicate, PropertyValue value)
        {
            ArgumentGuard.ThrowIfNull(predicate, nameof(predicate));
            ArgumentGuard.ThrowIfNull(value, nameof(value));
            ArgumentGuard.ThrowIfTrue(value.IsNullValue(), CreateArgumentException(nameof(value)));
            var added = 0;
            // Missing described properties are added, and present ones are updated only if the
            // predicate accepts their current state. Properties without a descriptor are left
            // alone.
            foreach (var addDescriptor in GetDescriptorMap().Values)
            {
                if (!Dictionary.ContainsKey(addDescriptor.Name))
                {
                    // For an absent property, the predicate is tested on the candidate property
                    // inside TryAddProperty, not on an existing one.
                    added += AddDescriptorProperty(addDescriptor, predicate, value);
                }
                else if (predicate(Dictionary[addDescriptor.Name]))
                {
                    added += UpdateDescriptorProperty(addDescriptor, value);
                }
            }
            foreach (var subpackage in GetChildPackages())
            {
                added += subpackage.SetProperties(predicate, value);
            }
            return added;
        }

        /// <summary>
        /// Removes the removable properties from the package and its nested packages.
        /// </summary>
        /// <returns>Count of affected properties.</returns>
        public virtual int Sanitize()
        {
            int removed = 0;
            // Every described property with the Remove right goes. Properties without a descriptor
            // and protected ones stay, so the count can be lower than Count.
            foreach (var property in FilterProperties(_ => true))
            {
                removed += RemoveProperty(property);
            }
            foreach (var subpackage in GetChildPackages())
            {
                removed += subpackage.Sanitize();
            }
            return removed;
        }

        internal virtual IEnumerable<PropertyDescriptor> PropertyDescriptorList
        {
            get
            {
                yield break;
            }
        }

        /// <summary>
        /// A name with no descriptor still gets a property, but with a null descriptor, so it has
        /// no interpreted value and no tags.
        /// </summary>
        internal virtual MetadataProperty CreateMetadataProperty(string name, PropertyValue value)
        {
            return GetDescriptorMap().ContainsKey(name) ? new MetadataProperty(name, value, GetDescriptorMap()[name]) : new MetadataProperty(name, value, null);
        }

        internal PropertyValue GetValue(string propertyName)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(propertyName, nameof(propertyName));
            if (Contains(propertyName))
            {
                var p = Dictionary[propertyName];
                if (p != null)
                    return p.Value;
            }
            // A missing property yields an empty value, never null.
            return PropertyValue.CreateEmpty();
        }

        internal void SetValue(string propertyName, PropertyValue value)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(propertyName, nameof(propertyName));
            // A null or null-valued input removes the property instead of storing it. Each store
            // records an entry in the change log.
            if (value != null && !value.IsNullValue())
            {
                var p = CreateMetadataProperty(propertyName, value);
                if (p != null)
                {
                    Dictionary[propertyName] = p;
                    MarkPropertyChanged(propertyName);
                }
            }
            else
            {
                RemoveValue(propertyName);
            }
        }

        internal void SetValue(string propertyName, object value)
        {
            SetValue(propertyName, PropertyValue.FromObject(value));
        }

        internal bool RemoveValue(string propertyName)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(propertyName, nameof(propertyName));
            if (Contains(propertyName))
            {
                Dictionary.Remove(propertyName);
                MarkPropertyRemoved(propertyName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// This skips access-level checks and logs one package-wide entry instead of one per
        /// property.
        /// </summary>
        internal void ClearProperties()
        {
            Dictionary.Clear();
            MarkStoreChanged();
        }

        internal bool TryRemoveValue(string propertyName)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(propertyName, nameof(propertyName));
            // Names without a descriptor are always removable. Described ones need the Remove
            // right. Returns false when the name is absent.
            return (!GetDescriptorMap().ContainsKey(propertyName) || GetDescriptorMap()[propertyName].HasAccessLevel(PropertyAccessLevels.Remove)) && RemoveValue(propertyName);
        }

        internal void RemoveAllValues()
        {
            foreach (var key in Keys)
            {
                TryRemoveValue(key);
            }
        }

        internal void TrySetValue(string propertyName, object value)
        {
            ArgumentGuard.ThrowIfNullOrEmpty(propertyName, nameof(propertyName));
            var propertyValue = PropertyValue.FromObject(value);
            // Allowed cases: no descriptor; absent and Add granted; present, non-null value and
            // Update granted; present, null value and Remove granted. Otherwise the call does
            // nothing.
            if (!GetDescriptorMap().ContainsKey(propertyName) || // no descriptor - free to anything
                !Dictionary.ContainsKey(propertyName) && GetDescriptorMap()[propertyName].HasAccessLevel(PropertyAccessLevels.Add) || // no value and add possible
                Dictionary.ContainsKey(propertyName) && propertyValue != null && GetDescriptorMap()[propertyName].HasAccessLevel(PropertyAccessLevels.Update) || // has value, update possible, non empty value for update
                Dictionary.ContainsKey(propertyName) && propertyValue == null && GetDescriptorMap()[propertyName].HasAccessLevel(PropertyAccessLevels.Remove)) // has value, remove possible, empty value for remove
            {
                SetValue(propertyName, propertyValue);
            }
        }

        internal virtual void ResetStore()
        {
            Store.Reset();
        }

        internal virtual bool HasStoreEntries()
        {
            return Store.HasEntries();
        }

        internal bool IsStoreDirty()
        {
            return Store.IsEnabled();
        }

        internal void MarkPropertyChanged(string propertyName)
        {
            SetStoreEntry(propertyName, StringTable.GetTagName(-510277345));
        }

        /// <summary>
        /// The log is reset only when it is not already enabled, so entries already recorded are
        /// kept.
        /// </summary>
        internal void InitializeStore()
        {
            if (!Store.IsEnabled())
                this.ResetStore();
            MarkStoreChanged(StringTable.GetTagName(-510277395));
        }

        internal IEnumerable<MetadataPackage> GetChildPackages()
        {
            yield break;
        }

        /// <summary>
        /// The predicate is checked first, and a property is kept only if it also has a descriptor.
        /// An empty package gives an empty list.
        /// </summary>
        internal IReadOnlyList<MetadataProperty> FilterProperties(Func<MetadataProperty, bool> predicate)
        {
            var properties = new ReadOnlyList<MetadataProperty>();
            foreach (var property in this)
            {
                if (!predicate(property))
                {
                    continue;
                }
                if (GetDescriptorMap().ContainsKey(property.Name))
                {
                    properties.AddItem(property);
                }
            }
            return properties;
        }

        /// <summary>
        /// The interpreter's source form of the value is tried first. If there is none, or it
        /// fails, the raw value is tried. Returns 1 or 0 so callers can sum counts.
        /// </summary>
        internal int AddDescriptorProperty(PropertyDescriptor descriptor, Func<MetadataProperty, bool> predicate, PropertyValue value)
        {
            bool added = false;
            if (descriptor.HasAccessLevel(PropertyAccessLevels.Add))
            {
                if (descriptor.Interpreter != null)
                {
                    var minimum = descriptor.Interpreter.ToSourceValue(value);
                    if (minimum != null)
                    {
                        added = TryAddProperty(descriptor, predicate, minimum);
                    }
                }
                if (!added)
                {
                    added = TryAddProperty(descriptor, predicate, value);
                }
            }
            return added ? 1 : 0;
        }

        /// <summary>
        /// The predicate sees the property as it would be stored, and nothing is added unless it
        /// passes.
        /// </summary>
        internal bool TryAddProperty(PropertyDescriptor descriptor, Func<MetadataProperty, bool> predicate, PropertyValue value)
        {
            if (descriptor.IsCompatibleValue(value))
            {
                var tested = CreateMetadataProperty(descriptor.Name, value);
                if (tested != null && predicate(tested))
                {
                    // Add throws on an existing key, so callers call this only for absent names.
                    Dictionary.Add(tested.Name, tested);
                    MarkPropertyAdded(tested.Name);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same fallback order as AddDescriptorProperty, gated by the Update right instead of Add.
        /// </summary>
        internal int UpdateDescriptorProperty(PropertyDescriptor descriptor, PropertyValue value)
        {
            var upadated = false;
            if (descriptor.HasAccessLevel(PropertyAccessLevels.Update))
            {
                if (descriptor.Interpreter != null)
                {
                    var minimum = descriptor.Interpreter.ToSourceValue(value);
                    if (minimum != null)
                    {
                        upadated = TryUpdateProperty(descriptor, minimum);
                    }
                }
                if (!upadated)
                {
                    upadated = TryUpdateProperty(descriptor, value);
                }
            }
            return upadated ? 1 : 0;
        }

        internal bool TryUpdateProperty(PropertyDescriptor descriptor, PropertyValue value)
        {
            if (descriptor.IsCompatibleValue(value))
            {
                var tested = CreateMetadataProperty(descriptor.Name, value);
                if (tested != null)
                {
                    // This replaces the whole property object and keeps the name.
                    Dictionary[descriptor.Name] = tested;
                    MarkPropertyUpdated(descriptor.Name);
                    return true;
                }
            }
            return false;
        }

        internal int RemoveProperty(MetadataProperty property)
        {
            // The indexer throws for a name without a descriptor, so only properties from
            // FilterProperties may be passed.
            if (GetDescriptorMap()[property.Name].HasAccessLevel(PropertyAccessLevels.Remove))
            {
                Dictionary.Remove(property.Name);
                MarkPropertyRemoved(property.Name);
                return 1;
            }
            return 0;
        }

        internal void SetStoreEntry(string name, string value)
        {
            Store.AppendLine(name, value);
        }

        internal void MarkPropertyAdded(string propertyName)
        {
            SetStoreEntry(propertyName, StringTable.GetTagName(-510266285));
        }

        internal void MarkPropertyRemoved(string propertyName)
        {
            SetStoreEntry(propertyName, StringTable.GetTagName(-510277377));
        }

        internal void MarkPropertyUpdated(string propertyName)
        {
            SetStoreEntry(propertyName, StringTable.GetTagName(-510277430));
        }

        internal void MarkStoreChanged()
        {
            MarkStoreChanged(StringTable.GetTagName(-510277419));
        }

        /// <summary>
        /// Package-wide events are logged under one fixed entry name instead of a property name.
        /// </summary>
        internal void MarkStoreChanged(string eventValue)
        {
            SetStoreEntry(StringTable.GetTagName(-510277471), eventValue);
        }

        internal ArgumentException CreateArgumentException(string paramName)
        {
            return new ArgumentException(StringTable.GetTagName(-510277457), paramName);
        }
    }
}
