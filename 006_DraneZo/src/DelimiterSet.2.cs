/// <summary>
/// Mutable struct pairing one delimiter char with a delimiter array; copies of the struct share
/// that array reference.
/// </summary>
internal struct DelimiterSet
{
    public char Delimiter;
    public char[] Delimiters;
}
