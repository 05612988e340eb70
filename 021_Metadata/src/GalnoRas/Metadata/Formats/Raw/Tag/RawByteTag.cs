namespace GalnoRas.Metadata.Formats.Raw.Tag
{
    /// <summary>
    /// Represents tag that contains byte array.
    /// </summary>
    public sealed class RawByteTag : RawArrayTag<byte>
    {
        #region Object Override Methods
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>true if obj is equal to this instance; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Compares the raw values, not TagValue. The result is false when obj is not a
            // RawByteTag or either raw value is not a byte[], so two null raw values are unequal.
            byte[] a = (obj as RawByteTag)?.GetRawValue() as byte[], b = GetRawValue() as byte[];
            if (a == null || b == null)
                return false;
            // A length mismatch means unequal, so {1,2} and {1,2,0} differ even though they share
            // a prefix.
            if (a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
                if (b[i] != a[i])
                    return false;
            return true;
        }

        #endregion
    }
}
