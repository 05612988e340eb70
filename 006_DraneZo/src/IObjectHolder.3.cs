internal interface IObjectHolder
{
/// <summary>
/// HasValue reports whether GetValue has something to return. Clear empties the holder.
/// </summary>
bool HasValue();
object GetValue();
void Clear();
} // END interface
