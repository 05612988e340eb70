/// <summary>
/// Returns a single held value, typed as object.
/// </summary>
internal interface IValueHolder5
{
  object GetValue();
}
