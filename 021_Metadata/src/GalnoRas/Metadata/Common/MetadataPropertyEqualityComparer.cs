using System.Collections.Generic;

namespace GalnoRas.Metadata.Common
{
    /// <summary>
    /// Metadata property equality comparer to compare two metadata properties.
    /// </summary>
    public class MetadataPropertyEqualityComparer : IEqualityComparer<MetadataProperty>
    {
        /// <summary>
        /// Determines whether the specified Metadata Properties are equal.
        /// </summary>
        /// <param name="x">The first <see cref="MetadataProperty"/> to compare.</param>
        /// <param name="y">The second <see cref="MetadataProperty"/> to compare.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public bool Equals(MetadataProperty x, MetadataProperty y)
        {
            // The same instance, including both null, counts as equal without looking at name or
            // value.
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x is null || y is null)
            {
                return false;
            }

            // Runtime types must match exactly, so a derived property never equals a base one with
            // the same name and value.
            if (x.GetType() != y.GetType())
            {
                return false;
            }

            if (x.Name != y.Name)
            {
                return false;
            }

            return new PropertyValueEqualityComparer().Equals(x.Value, y.Value);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <param name="obj">A <see cref="MetadataProperty"/>.</param>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public int GetHashCode(MetadataProperty obj)
        {
            ArgumentGuard.ThrowIfNull(obj, StringTable.GetTagName(-510265886));

            // Type is left out of the hash, which is fine because equal properties still hash
            // alike. A null name or value contributes 0.
            return ((obj.Name != null ? obj.Name.GetHashCode() : 0) * 397) ^ (obj.Value != null ? new PropertyValueEqualityComparer().GetHashCode(obj.Value) : 0);
        }
    }
}
