/// <summary>
/// Declares scanning operations over a char buffer. Every method takes the buffer and a start index
/// and returns an int. Each Peek method has the same signature as its matching Read method.
/// </summary>
internal interface ICharScanner
{
    int ReadToken(char[] buffer, int index);
    int PeekToken(char[] buffer, int index);
    /// <summary>
    /// Same as ReadToken with an added skip flag; PeekTokenOrSkip adds the same flag to PeekToken.
    /// </summary>
    int ReadTokenOrSkip(char[] buffer, int index, bool skip);
    int PeekTokenOrSkip(char[] buffer, int index, bool skip);
    int ReadNumber(char[] buffer, int index);
    int ReadString(char[] buffer, int index);
    int ReadName(char[] buffer, int index);
    int ReadComment(char[] buffer, int index);
    int ReadSymbol(char[] buffer, int index);
    int ReadKeyword(char[] buffer, int index);
    int ReadSpace(char[] buffer, int index);
    int ReadLiteral(char[] buffer, int index);
    int ReadOperator(char[] buffer, int index);
    int ReadDelimiter(char[] buffer, int index);
    int ReadEscape(char[] buffer, int index);
    int ReadHex(char[] buffer, int index);
    int ReadBinary(char[] buffer, int index);
    int ReadOctal(char[] buffer, int index);
    /// <summary>
    /// Also takes a StringBuilder alongside the buffer and index; PeekTokenInto has the identical
    /// shape.
    /// </summary>
    int ReadTokenInto(char[] buffer, int index, System.Text.StringBuilder builder);
    int PeekTokenInto(char[] buffer, int index, System.Text.StringBuilder builder);
    int ReadUnknown(char[] buffer, int index);
}
