namespace GalnoRas.Metadata.Formats.Raw.Tag
{
    /// <summary>
    /// Represents tag that contains ASCII string.
    /// </summary>
    public sealed class RawAsciiTag : RawTag
    {
        #region Metadata Properties

        /// <summary>
        /// Gets tag value.
        /// </summary>
        public string TagValue
        {
            get { return (string)Value.RawValue; }
        }

        #endregion

        #region Service Methods

      
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>true if obj is equal to this instance; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // The result is false when obj is not a RawAsciiTag or when either raw value is not a
            // string. Two tags with null raw values are unequal, even a tag compared with itself.
            string a = (obj as RawAsciiTag)?.GetRawValue() as string, b = GetRawValue() as string;
            if (a == null || b == null)
                return false;
            // Checking the length first lets the loop index both strings safely.
            if (a.Length != b.Length)
                return false;
            // The comparison is ordinal and case-sensitive, char by char. For example, "Abc" and
            // "abc" are unequal.
            for (int i = 0; i < a.Length; i++)
                if (b[i] != a[i])
                    return false;
            return true;
        }

        #endregion
    }
}
