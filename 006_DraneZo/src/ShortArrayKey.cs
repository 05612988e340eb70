internal sealed class ShortArrayKey : ValueHolder9<ushort[]>
{
    /// <inheritdoc/>
    [System.Runtime.CompilerServices.SpecialName]
    public override ErrorCategory GetReader()
    {
        return ErrorCategory.UShortArray;
    }

    public override ShortArrayKey GetCatalog()
    {
        return this;
    }

    /// <summary>
    /// Compares the stored arrays element by element.
    /// </summary>
    public bool SameValuesAs(ShortArrayKey other)
    {
        if (other == null)
        {
            return false;
        }
        if ((object)this == (object)other)
        {
            return true;
        }
        // Arrays of different lengths are unequal; a null array equals only another null array.
        if (GetValue() == null || other.GetValue() == null)
        {
            return GetValue() == other.GetValue();
        }
        if (other.GetValue().Length != GetValue().Length)
        {
            return false;
        }
        for (int index = 0; index < GetValue().Length; index++)
        {
            if (GetValue()[index] != other.GetValue()[index])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The <see cref="T:System.Object" /> to compare with the current object.</param>
    /// <returns>
    /// <see langword="true" /> if the specified object  is equal to the current object; otherwise, <see langword="false" />.
    /// </returns>
    public override bool Equals(object obj)
    {
        return SameValuesAs(obj as ShortArrayKey);
    }

    /// <summary>
    /// Serves as the default hash function.
    /// </summary>
    /// <returns>A hash code for the current object.</returns>
    public override int GetHashCode()
    {
        // The hash comes from the base class, not from the array contents.
        return base.GetHashCode();
    }
}
