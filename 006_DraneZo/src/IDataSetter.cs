/// <summary>
/// Accepts data of any type as a plain object through one setter.
/// </summary>
internal interface IDataSetter
{
    void SetData(object data);
}
