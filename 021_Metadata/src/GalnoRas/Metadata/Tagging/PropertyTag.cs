using System;

namespace GalnoRas.Metadata.Tagging
{
          /// <summary>  
           /// Represents a tag of a metadata property.  
           /// </summary>  
           public sealed class PropertyTag : IEquatable<PropertyTag>
    {
        /// <summary>  
               /// A <see cref="PropertyTagId"/> describing the type of metadata property.  
               /// </summary>  
               readonly PropertyTagId _type;

        /// <summary>  
               /// Initializes a new instance of the <see cref="PropertyTag"/> class.  
               /// </summary>  
               /// <param name="type">The type of metadata property this instance describes.</param>  
               /// <param name="category">The category of this property tag.</param>  
               internal PropertyTag(PropertyTagId type, TagCategory category)
        {
            // The id is the only state used for equality, hashing and ToString; Category plays no
            // part in any of them.
            _type = type;
            Category = category;
        }

        /// <summary>  
               /// Gets the category of this property tag.  
               /// </summary>  
               /// <value>  
               /// The category of this property tag.  
               /// </value>  
               public TagCategory Category { get; private set; }

        #region Equality members

        /// <summary>  
               /// Determines whether the specified <see cref="PropertyTag" /> is equal to this instance.  
               /// </summary>  
               /// <param name="other">The <see cref="PropertyTag" /> to compare with this instance.</param>  
               /// <returns>  
               ///   <c>true</c> if the specified <see cref="PropertyTag" /> is equal to this instance; otherwise, <c>false</c>.  
               /// </returns>  
               public bool Equals(PropertyTag other)
        {
            // A null argument is never equal, as the IEquatable contract requires.
            if (ReferenceEquals(other, null)) return false;
            // Same instance is equal without comparing ids.
            if (ReferenceEquals(this, other)) return true;
            // Tags with the same id are equal even when their Category instances differ.
            return _type == other._type;
        }

        /// <summary>  
               /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.  
               /// </summary>  
               /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>  
               /// <returns>  
               /// <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.  
               /// </returns>  
               public override bool Equals(object obj)
        {
            // The as cast yields null for a non-PropertyTag argument, which the typed overload
            // turns into false.
            return Equals(obj as PropertyTag);
        }

        /// <summary>  
               /// Returns a hash code for this instance.  
               /// </summary>  
               /// <returns>  
               /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.  
               /// </returns>  
               public override int GetHashCode()
        {
            // The hash comes from the id alone, matching Equals, so equal tags share a dictionary
            // or set bucket.
            return _type.GetHashCode();
        }

        /// <summary>  
               /// Implements the == operator.  
               /// </summary>  
               /// <param name="left">The left.</param>  
               /// <param name="right">The right.</param>  
               /// <returns>The result of the operator.</returns>  
               public static bool operator ==(PropertyTag left, PropertyTag right)
        {
            // Static object.Equals returns true for two nulls and false for one null, then calls
            // the Equals override. Using == here would call this operator again without end.
            return Equals(left, right);
        }

        /// <summary>  
               /// Implements the != operator.  
               /// </summary>  
               /// <param name="left">The left.</param>  
               /// <param name="right">The right.</param>  
               /// <returns>The result of the operator.</returns>  
               public static bool operator !=(PropertyTag left, PropertyTag right)
        {
            // Negates the same null-aware comparison so != always disagrees with ==.
            return !Equals(left, right);
        }

        #endregion

        /// <summary>  
               /// Returns a <see cref="System.String" /> that represents this instance.  
               /// </summary>  
               /// <returns>  
               /// A <see cref="System.String" /> that represents this instance.  
               /// </returns>  
               public override string ToString() => _type.ToString();

    }
}
