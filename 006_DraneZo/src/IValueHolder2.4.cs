/// <summary>
/// GetValue returns the held value typed only as object.
/// </summary>
internal interface IValueHolder2
{
    object GetValue();
}
