/*
 * Lists the kinds of conditions that test a value against text, numbers, ranges, blanks or sign,
 * each bound to a fixed integer.
 */
namespace Aspose.Cells.Numbers13
{
    internal enum PredicateType
    {
        None = 0,
        BeginsWith = 1,
        EndsWith = 2,
        ContainsText = 3,
        NotContainsText = 4,
        EQUAL = 5,
        NOT_EQUAL = 6,
        GREATER_THAN = 7,
        GREATER_THAN_OR_EQUAL = 8,
        LESS_THAN = 9,
        LESS_THAN_OR_EQUAL = 10,
        /// <summary>
        /// Numbers jump here and below (13, 32, 34, 57), so keep each one as written when adding
        /// members.
        /// </summary>
        BETWEEN = 13,
        NOT_BETWEEN = 32,
        ContainsBlanks = 34,
        NotContainsBlanks = 35,
        NEGATIVE_NUMBER = 57,
        POSITINE_NUMBER = 58
    }
}
