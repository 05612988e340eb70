/*
 * Holds a document's metadata as a case-insensitive map from name to property and tracks whether
 * it has changed since loading. Format readers fill it with Set and then call SetInitialized. From
 * then on, each mutating call (indexer set, Set, Remove, Clear, Clean, Assign) goes through
 * Update, which moves the status to Update so IsUpdated reports pending changes; AcceptChanges
 * returns it to Initialized. Subclasses decide through IsBuiltIn which keys are built-in, and that
 * flag decides what Clean keeps. Enumeration and GetProperties return snapshots rather than the
 * live dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.MetadataProperties;

namespace GalnoRas.Metadata
{
    public abstract partial class DocumentMetadata<T> : Metadata, IEnumerable<KeyValuePair<string, PropertyValue>>
        where T : MetadataProperty, new()
    {
        /// <summary>
        /// Keyed with OrdinalIgnoreCase, so "Title" and "title" name the same property; every
        /// lookup, add and remove in this class follows that rule.
        /// </summary>
        internal readonly Dictionary<string, T> properties;
        /// <summary>
        /// Starts at None, and Update only advances from Initialized, so changes made before
        /// SetInitialized are never reported as updates.
        /// </summary>
        private ResetStatus cleanStatus;
        /// <summary>Constructor</summary>
        internal DocumentMetadata(MetadataType type) : base(type)
        {
            this.properties = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);
            this.cleanStatus = ResetStatus.None;
        }

        /// <summary>Returns count of properties.</summary>
        public int Count
        {
            get { return this.properties.Count; }
        }

        /// <summary>Indexer to get or set the property value by its name (case insensitive).</summary>
        public PropertyValue this[string metadataKey]
        {
            get
            {
                // An empty key is rejected with ArgumentNullException as well, not
                // ArgumentException.
                if (String.IsNullOrEmpty(metadataKey))
                {
                    throw new ArgumentNullException("metadataKey", "The metadata key is null or empty.");
                }
                // A missing key and a property stored as null both read as null rather than
                // throwing; use Get for a non-null result.
                if (this.properties.ContainsKey(metadataKey))
                {
                    T item = this.properties[metadataKey];
                    if (item == null)
                        return null;
                    return item.Value;
                }
                return null;
            }
            set
            {
                if (String.IsNullOrEmpty(metadataKey))
                {
                    throw new ArgumentNullException("metadataKey", "The metadata key is null or empty.");
                }
                // A new key goes through Set, which marks the change and adds the property with
                // the built-in flag from IsBuiltIn.
                if (!this.properties.ContainsKey(metadataKey))
                {
                    this.Set(metadataKey, value, this.IsBuiltIn(metadataKey));
                    return;
                }
                this.Update();
                // An existing entry is replaced by a fresh property object rather than edited, and
                // its built-in flag is recomputed from the key.
                T replacement = CreateNewProperty(metadataKey, value);
                replacement.SetBuiltIn(this.IsBuiltIn(metadataKey));
                this.properties[metadataKey] = replacement;
            }
        }

        public abstract bool IsBuiltIn(string key);

        public abstract bool IsReadOnly(string key);

        /// <summary>Removes property by key (case insensitive)</summary>
        public virtual bool Remove(string key)
        {
            // Update runs only when the key exists, so removing a missing key returns false and
            // leaves the change status alone; a null key makes the dictionary throw
            // ArgumentNullException.
            if (this.properties.ContainsKey(key))
            {
                this.Update();
                return this.properties.Remove(key);
            }
            return false;
        }

        /// <summary>Check the property key for existing</summary>
        public virtual bool ContainsKey(string metadataKey)
        {
            return this.properties.ContainsKey(metadataKey);
        }

        /// <summary>Clears the document properties</summary>
        public virtual void Clear()
        {
            // Marks the metadata updated even when it was already empty.
            this.Update();
            this.properties.Clear();
        }

        internal virtual void Clean()
        {
            // The names are gathered into an array first because removing entries while
            // enumerating the dictionary would throw. Only properties not flagged built-in are
            // removed; for example, with built-in Title and custom Project, only Project goes.
            string[] names = this.GetWishList();
            foreach (string name in names)
            {
                this.properties.Remove(name);
            }
            this.Update();
        }

        internal T CreateNewProperty(string key, object value)
        {
            // PropertyValue.FromObject wraps the raw value and fixes its metadata type; the
            // built-in flag is left for the caller to set.
            PropertyValue newValue = PropertyValue.FromObject(value);
            T property = new T();
            property.Name = key;
            property.Value = newValue;
            return property;
        }

        internal virtual void Set(string key, object value, bool isBuiltIn)
        {
            if (String.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key", "The metadata key is null or empty.");
            }
            // Duplicates are checked case-insensitively, so adding "author" when "Author" exists
            // throws GalnoRasException.
            if (this.properties.ContainsKey(key))
            {
                throw new GalnoRasException("Key is already founded. Key: " + key);
            }
            T newValue = CreateNewProperty(key, value);
            newValue.SetBuiltIn(isBuiltIn);
            this.Update();
            this.properties.Add(key, newValue);
        }

        /// <summary>
        /// Takes the built-in flag from the subclass's IsBuiltIn.
        /// </summary>
        internal virtual void Set(string key, object value)
        {
            this.Set(key, value, this.IsBuiltIn(key));
        }

        /// <summary>
        /// Routes through the indexer, so it adds a missing key or replaces an existing one instead
        /// of throwing as Set does.
        /// </summary>
        internal virtual void Assign(string key, object value)
        {
            this.Update();
            T newValue = CreateNewProperty(key, value);
            if (newValue != null)
            {
                newValue.SetBuiltIn(this.IsBuiltIn(key));
                this[key] = newValue.Value;
            }
            else
            {
                this[key] = null;
            }
        }

        internal PropertyValue Get(string key)
        {
            PropertyValue value = this[key];
            // Never returns null: a missing key yields a PropertyValue wrapping null.
            return value == null ? new PropertyValue(null) : value;
        }

        /// <summary>
        /// Unlike the indexer, returns the stored property object itself, with its name and
        /// built-in flag, or null when absent.
        /// </summary>
        internal MetadataProperty GetMetadataByKey(string key)
        {
            if (String.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key", "The metadata key is null or empty.");
            }
            if (this.properties.ContainsKey(key))
            {
                return this.properties[key];
            }
            return null;
        }

        /// <summary>
        /// Collects the keys of all properties not flagged built-in; Clean uses this list to pick
        /// what to remove.
        /// </summary>
        internal string[] GetWishList()
        {
            List<string> list = new List<string>();
            foreach (var item in this.properties)
            {
                T property = item.Value;
                if (property.IsBuiltIn() == true)
                    continue;
                list.Add(item.Key);
            }
            return list.ToArray();
        }

        internal MetadataPropertyCollection GetProperties()
        {
            // Copies the current properties into a new collection, so later additions or removals
            // in the dictionary do not change it.
            List<MetadataProperty> list = new List<MetadataProperty>(this.properties.Count);
            foreach (var item in this.properties)
            {
                list.Add(item.Value);
            }
            return new MetadataPropertyCollection(list.ToArray());
        }

        internal void SetInitialized()
        {
            this.cleanStatus = ResetStatus.Initialized;
        }

        internal bool IsUpdated()
        {
            return this.cleanStatus == ResetStatus.Update;
        }

        /// <summary>
        /// Only Initialized moves to Update; None stays None, and Update stays Update until
        /// AcceptChanges.
        /// </summary>
        internal void Update()
        {
            if (this.cleanStatus == ResetStatus.Initialized)
                this.cleanStatus = ResetStatus.Update;
        }

        internal void AcceptChanges()
        {
            this.cleanStatus = ResetStatus.Initialized;
        }

        /// <summary>Returns enumerator of the properties.</summary>
        public IEnumerator<KeyValuePair<string, PropertyValue>> GetEnumerator()
        {
            // Values are copied into a new dictionary so callers enumerate a snapshot, and
            // changing the metadata during enumeration does not invalidate the enumerator.
            Dictionary<string, PropertyValue> enumerator = new Dictionary<string, PropertyValue>();
            foreach (var item in this.properties)
            {
                T property = item.Value;
                enumerator.Add(item.Key, property.Value);
            }
            return enumerator.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
