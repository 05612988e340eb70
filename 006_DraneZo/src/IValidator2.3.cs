/// <summary>
/// Validates a value of T, which must implement IEncodingInfo, returning a bool.
/// </summary>
internal interface IValidator2<T> where T: IEncodingInfo
{
    bool Validate(T e);
}
