/// <summary>
/// Takes an ITextBuffer through a single Append method.
/// </summary>
internal interface IAppender
{
  void Append(ITextBuffer buffer);
}
