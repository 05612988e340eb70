/// <summary>
/// Generic source that hands out an ICursor over items of type T.
/// </summary>
internal interface IProvider<T>
{
   ICursor<T>   GetCursor();
}
