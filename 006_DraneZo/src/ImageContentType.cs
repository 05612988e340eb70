/// <summary>
/// Image content kinds with implicit values 0 to 4, with Default first and Last final.
/// </summary>
internal enum ImageContentType
{
  Default,
  Picture,
  Photo,
  Graph,
  Last,
}
