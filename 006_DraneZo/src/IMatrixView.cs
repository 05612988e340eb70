/// <summary>
/// Row counter that hands out tokens by index and reads text between two indices or two tokens.
/// </summary>
internal interface IMatrixView : IRowCounter
{
  Token2 GetToken(int index);

  Token2 GetAt(int index);

  INamedPattern GetPattern();

  string GetText(int start, int end);

  string GetText(Token2 start, Token2 end);
}
