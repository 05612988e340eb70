using System;

namespace GalnoRas.Metadata.MetadataProperties
{
    /// <summary>
    /// External metadata properies.
    /// </summary>
    public class MetadataProperty : IEquatable<MetadataProperty>
    {
        private string name;
        private PropertyValue value;
        /// <summary>
        /// This flag takes no part in equality or hashing. It only appears in ToString.
        /// </summary>
        private bool readOnly;

        #region Properties

        /// <summary>
        /// Gets or sets name of metadata property.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        ///<summary>
        /// Gets or sets value of metadata property.
        ///</summary>
        public PropertyValue Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        #endregion

        internal bool IsReadOnly()
        {
            return this.readOnly;
        }

        internal void SetReadonly(bool readOnly)
        {
            this.readOnly = readOnly;
        }

        #region Methods

        ///<summary>
        /// Additional comparer, which ignore casing (by default if key is different by casing, it is different).
        ///</summary>
        ///<param name="other">compare target.</param>
        ///<param name="ignoreCase">is ignore casing.</param>
        ///<returns></returns>
        public bool Equals(MetadataProperty other, bool ignoreCase)
        {
            if (other == null)
            {
                return false;
            }

            // The exact runtime types must match, so an instance of a subclass never equals a
            // base-class instance.
            if (GetType() != other.GetType())
            {
                return false;
            }

            if (Value == null && other.Value == null) return string.Compare(Name, other.Name, StringComparison.OrdinalIgnoreCase) == 0;

            if (Name == null && other.Name == null) return (this.Value != null) && this.Value.Equals(other.Value, ignoreCase);

            // Names are always compared ignoring case, whatever ignoreCase says. The flag only
            // reaches the value comparison.
            if (string.Compare(Name, other.Name, StringComparison.OrdinalIgnoreCase) != 0) return false;

            // A null Value here against a non-null other Value gives false.
            return (this.Value != null) && this.Value.Equals(other.Value, ignoreCase);
        }

        #region IEquatable<MetadataProperty> Members

        /// <summary>
        /// Determine the equalvalence of two <see cref="MetadataProperty">MetadataProperty</see> type objects.
        /// </summary>
        /// <param name="other"><see cref="MetadataProperty">MetadataProperty</see> to compare as equal to this object.</param>
        /// <returns>
        /// True of the objects are equal by Name and Value, otherwise false;
        /// </returns>
        public bool Equals(MetadataProperty other)
        {
            // This equality passes ignoreCase = true, so values are compared ignoring case as
            // well.
            return this.Equals(other, true);
        }

        #endregion

        /// <summary>
        /// Determine the equalvalence of two <see cref="MetadataProperty">MetadataProperty</see> type objects.
        /// </summary>
        /// <param name="obj">Object to compare as equal to this object.</param>
        /// <returns>
        /// True of the objects are equal, otherwise false;
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Objects that are not MetadataProperty cast to null and compare as false.
            return this.Equals(obj as MetadataProperty);
        }

        /// <summary>
        /// Get the hash code of this metadata property, the hash code will only be computed based on the Name and Value properties.
        /// </summary>
        /// <returns>This
        /// metadata property hash code.</returns>
        public override int GetHashCode()
        {
            // Example: a name hash of 1 and a value hash of 0 give 1 * 397 * 397 ^ 0 = 157609. The
            // arithmetic wraps on overflow in the default unchecked context.
            int hash = Name != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Name) : 0;
            hash *= 397;
            hash = (hash * 397) ^ (Value != null ? Value.GetHashCode() : 0);
            return hash;
        }

        /// <summary>
        /// Convert the metadata property to a string
        /// </summary>
        /// <returns>String that represents this
        /// metadata property's Name and Value properties.</returns>
        public override string ToString()
        {
            string format = "Name: '{0}', Value: '{1}' (readonly: {2})";
            string info = string.Format(format, this.Name, this.Value, this.IsReadOnly());
            return info;
        }

        internal static bool Equals(MetadataProperty a, MetadataProperty b)
        { 
            // Two nulls are equal, and a null a with a non-null b is not. A non-null a defers to
            // the instance Equals, which returns false for a null b.
            if (a == null && b == null)
            {
                return true;
            }

            if (a == null)
            {
                return false;
            }

            return a.Equals(b);
        }

        #endregion
    }
}
