using GalnoRas.Conversion.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Basic enumeration class implementation.
    /// </summary>
    [SuppressMessage(nameof(Properties), GlobalStrings.MicrosoftDesign, Justification = GlobalStrings.JustificationMicrosoftDesign)]
    [DebuggerNonUserCode]
    public abstract class Enumeration : IComparable, IEquatable<Enumeration>
    {
        /// <summary>
        /// Name of the Enumeration
        /// </summary>
        private readonly string _name;
        /// <summary>
        /// Key of the Enumeration
        /// </summary>
        private readonly string _key;

        /// <summary>
        /// Initializes a new instance of the <see cref="Enumeration"/> class.
        /// </summary>
        protected Enumeration()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Enumeration"/> class.
        /// </summary>
        /// <param name="key">The key of the enum value.</param>
        /// <param name="name">The name of the enum value.</param>
        protected Enumeration(string key, string name) : this()
        {
            // The key drives equality, hashing, ordering and ToString; the name is only used by
            // GetByName.
            _key = key;
            _name = name;
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>
        /// The enumeration name.
        /// </value>
        protected string Name => _name;

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>
        /// The enumeration key.
        /// </value>
        protected string Key => _key;

        /// <summary>
        /// Returns string representation.
        /// </summary>
        /// <returns>The enumeration key.</returns>
        public override string ToString()
        {
            return Key;
        }

        /// <summary>Gets all.</summary><typeparam name="T">The gettable of T</typeparam><returns>An Enumerable of T.</returns>
        public static IEnumerable<T> GetAll<T>() where T : Enumeration
        {
            // Only public static fields declared on T itself are scanned, so values declared on a
            // base class or exposed as properties are not returned.
            var fields = typeof(T).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly);

            foreach (var info in fields)
            {
                object instance = info.GetValue(null);
                // Static fields of T that hold some other type are skipped.
                if (instance is T locatedValue)
                {
                    yield return locatedValue;
                }
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            Enumeration otherValue = obj as Enumeration;
            return otherValue != null && this.Equals(otherValue);
        }

        /// <inheritdoc />
        /// <summary>
        /// Determines whether the specified <see cref="Enumeration" />, is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="Enumeration" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="Enumeration" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage(nameof(Properties), GlobalStrings.JetBrainsAnnotationsNotNullEqualityMember, Justification = GlobalStrings.JetBrainsAnnotationsNotNullEqualityJustification)]
        public virtual bool Equals(Enumeration other)
        {
            // Equality compares keys only, with case-sensitive ordinal comparison; two values of
            // different enumeration types that share a key are equal. A null key throws here.
            return other != null && this.Key.Equals(other.Key);
        }

        /// <inheritdoc />
        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // Hash follows the key so that it stays consistent with Equals.
            return this.Key.GetHashCode();
        }

        /// <summary>
        /// Parses the specified name.
        /// </summary>
        /// <typeparam name="T">Type of the parsed property</typeparam>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="predicate">The predicate.</param>
        /// <returns>The parsed enumeration value.</returns>
        /// <exception cref="InvalidOperationException">When value cannot be parsed.</exception>
        private static T Parse<T>(string name, string description, Func<T, bool> predicate) where T : Enumeration, new()
        {
            // Returns the first match in field declaration order; an unknown value throws
            // InvalidOperationException rather than returning null.
            var matchingItem = GetAll<T>().FirstOrDefault(predicate);

            if (matchingItem != null && !matchingItem.Equals(null))
            {
                return matchingItem;
            }

            string message = string.Format(GlobalStrings.EnumerationParseException, name, description, typeof(T).Name);
            throw new InvalidOperationException(message);
        }

        /// <summary>
        /// Gets the specified enumeration with matching display name.
        /// </summary>
        /// <typeparam name="T">Type of element</typeparam>
        /// <param name="name">The display name to search for.</param>
        /// <returns>Enumentaion with a matching display name.</returns>
        /// <exception cref="System.InvalidOperationException">The display name was not defined for any enumeration.</exception>
        public static T GetByName<T>(string name) where T : Enumeration, new()
        {
            // The display name match is exact and case-sensitive.
            return Parse<T>(name, "display", item => item.Name == name);
        }

        /// <summary>
        /// Gets the specified enumeration with the mating key name.
        /// </summary>
        /// <typeparam name="T">Type of element</typeparam>
        /// <param name="key">The key to search for.</param>
        /// <returns>Enumentaion with a matching key.</returns>
        /// <exception cref="System.InvalidOperationException">If the display key was not defined for any enumeration.</exception>
        public static T GetByKey<T>(string key) where T : Enumeration, new()
        {
            // A null key returns null instead of throwing; any other key is matched without regard
            // to case, for example "PDF" finds a value whose key is "pdf".
            return key == null
                ? null
                : Parse<T>(key, "key", itemKey => itemKey.Key.ToLowerInvariant().Equals(key.ToLowerInvariant()));
        }

        /// <inheritdoc />
        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>A value indicating whether this instance is less than, equal to or greater than the object.</returns>
        public int CompareTo(object obj)
        {
            // Throws InvalidCastException for a non-Enumeration argument and
            // NullReferenceException for null; ordering uses culture-sensitive string comparison
            // of keys.
            var otherValue = (Enumeration)obj;
            return this.Key.CompareTo(otherValue.Key);
        }

        /// <summary>
        /// Equals the operator.
        /// </summary>
        /// <param name="left">The left operand to compare.</param>
        /// <param name="right">The right operand to compare.</param>
        /// <returns>
        ///   <c>true</c> if Left is equal to Right; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==(Enumeration left, Enumeration right)
        {
            // The reference checks run before Equals, so two nulls compare equal and a single null
            // never reaches an instance call.
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (ReferenceEquals(left, null))
            {
                return false;
            }

            if (ReferenceEquals(right, null))
            {
                return false;
            }

            return left.Equals(right);
        }

        /// <summary>
        /// Not equal to the operator.
        /// </summary>
        /// <param name="left">The left operand to compare.</param>
        /// <param name="right">The right operand to compare.</param>
        /// <returns>
        ///   <c>true</c> if Left is not equal to Right; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator !=(Enumeration left, Enumeration right)
        {
            return !(left == right);
        }
    }
}
