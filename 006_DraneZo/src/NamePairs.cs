internal sealed class NamePairs
{
    /// <summary>
    /// Holds a pair of names.
    /// </summary>
    internal struct NamePair
    {
        /// <summary>
        /// Public fields of an immutable value type. default(NamePair) has both names null.
        /// </summary>
        internal readonly string Left;
        internal readonly string Right;

        /// <summary>
        /// Creates a new pair instance.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        internal NamePair(string left, string right)
        {
            Left = left; Right = right;
        }
    }
}
