/// <summary>
/// Nests a private static Iterators class that declares no members.
/// </summary>
internal static class SequenceHelpers
{
    #region Nested Types

    private static class Iterators
    {
        #region Properties

        #endregion Properties
    }
    #endregion Nested Types
}
