using System;
using System.Collections.Generic;
using System.Linq;

namespace DraneZo
{
    /// <summary>
    /// Represents an element of a collection item dictionary
    /// <see cref="https://help.adobe.com/en_US/acrobat/pdf/Portfolio_PDF_IN010.pdf"/>
    /// </summary>
    public class CollectionItem
    {
        /// <summary>
        /// This is null when the parameterless constructor is used. values then stays empty and
        /// IsEmpty is true.
        /// </summary>
        private readonly IPdfDictionary dictionary;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal CollectionItem()
        {
        }

        internal CollectionItem(IPdfDictionary rawDictionary)
        {
            dictionary = rawDictionary;
            // The values are read once at construction and are not refreshed later.
            FillVaues();
        }

        private void FillVaues()
        {
            string key;
            IPdfDictionary nestedDictionary;
            foreach (string entryKey in dictionary.GetKeys())
            {
                // This key is not a field value and is skipped; CollectionSchema skips the same
                // key.
                if ((key = entryKey) == ResourceStrings.GetText(-924813272))
                {
                    continue;
                }

                // Such an entry is read as a nested dictionary that carries an optional prefix
                // plus the value under its own key. Without the value key the field is left out
                // entirely.
                if (dictionary[key].IsEmpty())
                {
                    string prefix = string.Empty;
                    var part = dictionary[key];
                    if ((nestedDictionary = part.GetCatalog()).ContainsKey(ResourceStrings.GetText(-924815305)))
                    {
                        prefix = nestedDictionary[ResourceStrings.GetText(-924815305)].GetAnnotations().GetLanguage();
                    }
                    if (nestedDictionary.ContainsKey(ResourceStrings.GetText(-924820996)))
                    {
                        FillNestedItem(nestedDictionary[ResourceStrings.GetText(-924820996)], key, prefix);
                    }
                }
                else
                {
                    FillNestedItem(dictionary[key], key, string.Empty);
                }
            }
        }

        private void FillNestedItem(IPage item, string key, string prefix)
        {
            // Whole numbers become Value<int>, all others Value<double>. For example, 3.0 is
            // stored as int 3 and 2.5 as double, so TryGetDoubleValue returns false for 3.0.
            if (item.IsNumber())
            {
                double n = item.GetSize().GetFloatValue();
                // n % 1 gives the fractional part, for example 0.25 for 4.25. It is compared
                // through DoubleComparer instead of ==.
                if (DoubleComparer.AreEqual(0d, n % 1d))
                {
                    values[key] = new Value<int>(prefix, item.GetSize().GetIntValue());
                }
                else
                {
                    values[key] = new Value<double>(prefix, n);
                }
            }
            else if (item.HasContents())
            {
                ITextFragment text = item.GetAnnotations();
                // Text that DateParser accepts is stored as a DateTime, so TryGetTextValue returns
                // false for it.
                if (DateParser.TryParse(text, out DateTime value))
                {
                    values[key] = new Value<DateTime>(
                        prefix,
                        value
                    );
                }
                else
                {
                    string str = text.GetLanguage();
                    values[key] = new Value<string>(
                        prefix,
                        str
                    );
                }
            }
        }

        /// <summary>
        /// Gets whether the item holds no values
        /// </summary>
        public bool IsEmpty => values.Count == 0;

        /// <summary>
        /// Returns is field with such naem is exixts in the dictionary
        /// </summary>
        /// <param name="name">file field nane</param>
        public bool HasName(string name)
        {
            return values.ContainsKey(name);
        }

        /// <summary>
        /// Returns a collection containing the keys of the PdfDictionary object
        /// </summary>
        /// <value>Collection of field names</value>
        public ICollection<string> AllNames => values.Keys;

        /// <summary>
        /// Get integer field
        /// </summary>
        /// <param name="name">field nane</param>
        /// <param name="value">field value</param>
        public bool TryGetIntValue(string name, out Value<int> value)
        {
            // This returns false with a null value both when the name is absent and when the
            // stored value has another type.
            value = null;
            if (values.TryGetValue(name, out var data))
            {
                value = data as Value<int>;
                if (value != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get double field
        /// </summary>
        /// <param name="name">field nane</param>
        /// <param name="value">field value</param>
        public bool TryGetDoubleValue(string name, out Value<double> value)
        {
            value = null;
            if (values.TryGetValue(name, out var data))
            {
                value = data as Value<double>;
                if (value != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get text field
        /// </summary>
        /// <param name="name">field nane</param>
        /// <param name="value">field value</param>
        public bool TryGetTextValue(string name, out Value<string> value)
        {
            value = null;
            if (values.TryGetValue(name, out var data))
            {
                value = data as Value<string>;
                if (value != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get DateTime field
        /// </summary>
        /// <param name="name">field nane</param>
        /// <param name="value">field value</param>
        public bool TryGetDateTimeValue(string name, out Value<DateTime> value)
        {
            value = null;
            if (values.TryGetValue(name, out var data))
            {
                value = data as Value<DateTime>;
                if (value != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Represents a value from collection dictionary element with associated prefix
        /// </summary>
        /// <typeparam name="T">Int,double,string or DateTime</typeparam>
        public class Value<T>
        {
            private readonly string prefix;
            private readonly T data;

            /// <summary>
            /// This constructor yields default(T) with an empty prefix, never a null prefix.
            /// </summary>
            internal Value()
            {
                data = default;
                prefix = string.Empty;
            }

            internal Value(string value, T data)
            {
                this.data = data;
                prefix = value;
            }

            /// <summary>
            /// Gets prefix from collection dictionary element
            /// </summary>
            public string Prefix => prefix;

            /// <summary>
            /// Gets data from collection dictionary element
            /// </summary>
            public T Data => data;
        }
    }
}
