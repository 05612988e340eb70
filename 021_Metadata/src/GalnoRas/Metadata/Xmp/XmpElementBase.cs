/*
 * Serves as the base for XMP elements, keeping their attributes in a name-to-value dictionary
 * matched without regard to case and defining value equality over that dictionary. Two elements
 * are equal when they hold the same attribute names with values that also match ignoring case.
 * GetHashCode is built so that elements equal in this sense hash alike. Derived classes reach the
 * dictionary directly and may override the add, clear and get methods.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Xmp.Resources;

namespace GalnoRas.Metadata.Xmp
{
    /// <summary>
    /// The base class for XMP elements.
    /// </summary>
    public abstract class XmpElementBase : IEquatable<XmpElementBase>
    {
        protected readonly Dictionary<string, string> attributes;

        protected XmpElementBase()
        {
            attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Adds an attribute and its value.
        /// </summary>
        /// <param name="attribute">Attribute</param>
        /// <param name="value">Value</param>
        public virtual void AddAttribute(string attribute, string value)
        {
            // Setting an existing name, even with different casing, replaces its value instead of
            // throwing as Add would.
            if (attributes.ContainsKey(attribute))
            {
                attributes[attribute] = value;
            }
            else
            {
                attributes.Add(attribute, value);
            }
        }

        /// <summary>
        /// Clears all attributes of the current element.
        /// </summary>
        public virtual void ClearAttributes()
        {
            attributes.Clear();
        }

        /// <summary>
        /// Concludes whether current element contains an attribute with specified parameters.
        /// </summary>
        public bool ContainsAttribute(string attribute)
        {
            return attributes.ContainsKey(attribute);
        }

        /// <summary>
        /// Gets an element's attribute by its name.
        /// </summary>
        /// <param name="attribute">Attribute name</param>
        /// <returns>Value of the attribute</returns>
        public virtual string GetAttribute(string attribute)
        {
            // A missing attribute gives null rather than the KeyNotFoundException the indexer
            // would throw.
            if (!attributes.ContainsKey(attribute))
            {
                return null;
            }

            return attributes[attribute];
        }

        #region Equals & GetHashCode

        public bool Equals(XmpElementBase other)
        {
            if (other == null)
            {
                return false;
            }

            // Sharing one dictionary means identical contents, so the entry-by-entry check is
            // skipped.
            if (object.ReferenceEquals(attributes, other.attributes))
            {
                return true;
            }

            // With equal counts and unique keys, finding every key of this element in the other
            // with a matching value proves that both sets are the same.
            if (attributes.Count == other.attributes.Count)
            {
                if (attributes.Count == 0)
                {
                    return true;
                }

                foreach (var item in attributes)
                {
                    if (!other.attributes.ContainsKey(item.Key))
                    {
                        return false;
                    }

                    string otherValue = other.attributes[item.Key];
                    // Values compare ignoring case, so "Red" and "red" count as equal.
                    if (!item.Value.Equals(otherValue, StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return false;
            }

            // An argument of an unrelated type becomes null through the as cast and so compares
            // unequal.
            return Equals(other as XmpElementBase);
        }

        public override int GetHashCode()
        {
            int result = 13;
            foreach (var item in attributes)
            {
                // Summing the lowercase key and value hashes makes the result independent of
                // enumeration order and of letter case, in line with Equals.
                result += item.Key.ToLower().GetHashCode() + item.Value.ToLower().GetHashCode();
            }

            result += Values.EmptyString.GetHashCode();
            return result;
        }

        #endregion
    }
}
