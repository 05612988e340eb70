/// <summary>
/// Returns the underlying value holder.
/// </summary>
internal interface IValueSource
{
    IValueHolder5 GetSource();
}
