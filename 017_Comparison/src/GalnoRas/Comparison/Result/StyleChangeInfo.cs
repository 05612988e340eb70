using System;

namespace GalnoRas.Comparison.Result
{
    /// <summary>
    /// This class represents a style changes.
    /// </summary>
    public sealed class StyleChangeInfo : IEquatable<StyleChangeInfo>
    {
        /// <summary>
        /// Values are held as object, so value-type styles are boxed.
        /// </summary>
        private string propertyName;
        private object newValue;
        private object oldValue;

        public StyleChangeInfo()
        { }

        /// <summary>
        /// Gets or sets the name of changed style property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string PropertyName
        {
            get { return propertyName; }
            set { propertyName = value; }
        }

        /// <summary>
        /// Gets or sets a new style value.
        /// </summary>
        /// <value>The new value.</value>
        public object NewValue
        {
            get { return newValue; }
            set { newValue = value; }
        }

        /// <summary>
        /// Gets or sets an old style value value.
        /// </summary>
        /// <value>The old value.</value>
        public object OldValue
        {
            get { return oldValue; }
            set { oldValue = value; }
        }

        #region Equality Members
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Any object that is not a StyleChangeInfo compares unequal.
            return obj is StyleChangeInfo && Equals((StyleChangeInfo)obj);
        }

        public bool Equals(StyleChangeInfo other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Values compare by their runtime type's Equals, so a boxed 12 (int) and 12.0 (double)
            // differ. A null PropertyName, NewValue or OldValue equals only null.
            return string.Equals(this.PropertyName, other.PropertyName) && object.Equals(this.NewValue, other.NewValue) && object.Equals(this.OldValue, other.OldValue);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + (PropertyName != null ? PropertyName.GetHashCode() : 0);
                hash = hash * 31 + (NewValue != null ? NewValue.GetHashCode() : 0);
                hash = hash * 31 + (OldValue != null ? OldValue.GetHashCode() : 0);
                return hash;
            }
        }
        #endregion
    }
}
