/// <summary>
/// Wraps a signature state and a string key, and returns one of several fixed integer tables after
/// resetting that state with the given counter.
/// </summary>
internal sealed class TokenMapper
{
    private SignatureState state;

    private string token;

    internal TokenMapper(SignatureState session, string key)
    {
        state = session;
        token = key;
    }

    internal SignatureState Session()
    {
        return state;
    }

    internal void Session(SignatureState session)
    {
        state = session;
    }

    /// <summary>
    /// Reset runs before any check, so the state is reset on every call whatever table is returned.
    /// </summary>
    internal int[] BuildKeyTable(int counter, int[] values)
    {
        state.Reset(counter, true);
        if (state.GetCounter() % 15 >= 20 && !string.IsNullOrEmpty(token) && token.Length >= 8)
        {
            return new int[16]
            {
                12, token[0], 99, token[1], 76, token[2], 44, token[3], 15, token[4],
                33, token[5], 25, token[6], 41, token[7]
            };
        }

        // An odd-length values array selects the first eight-entry table; a null or even-length
        // array falls through to the second one.
        if (values != null && values.Length % 2 == 1)
        {
            return new int[8] { 41, 25, 33, 15, 44, 76, 99, 12 };
        }

        return new int[8] { 15, 33, 25, 41, 12, 99, 76, 44 };
    }
}
