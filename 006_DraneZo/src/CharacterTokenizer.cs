using System;

/// <summary>
/// Holds nested character tests: one for ASCII digits, a second with the identical '0' to '9'
/// range, and one for '.' or ')'.
/// </summary>
internal sealed class CharacterTokenizer : eub
{
    /// <summary>
    /// Class where Lambda expressions are implemented.
    /// </summary>
    [Serializable]
    private sealed class CharPredicates
    {
        /// <summary>
        /// Static delegate slots start out null until something assigns them.
        /// </summary>
        public static Func<char, bool> DigitPredicate;
        public static Func<char, bool> DecimalPredicate;
        public static Func<char, bool> DotPredicate;

        internal bool IsDigit(char c) => c >= '0' && c <= '9';
        internal bool IsDecimalDigit(char c) => c >= '0' && c <= '9';
        internal bool IsDotOrCloseParen(char c) => c == '.' || c == ')';
    }
}
