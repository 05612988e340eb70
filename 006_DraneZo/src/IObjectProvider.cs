/// <summary>
/// Single Clone method that returns object.
/// </summary>
internal interface IObjectProvider
{
  object Clone();
}
