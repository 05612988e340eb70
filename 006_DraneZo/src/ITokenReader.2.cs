/// <summary>
/// Reader that tests for a qtt token, or finds the token's index from a start position through a
/// ref parameter.
/// </summary>
internal interface ITokenReader : IReader
{
    bool Contains(qtt token);
    bool TryGetIndex(qtt token, ref int index, int start);
}
