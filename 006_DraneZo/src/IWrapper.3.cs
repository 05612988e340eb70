/// <summary>
/// Unwraps to the inner object.
/// </summary>
internal interface IWrapper
{
    uor Unwrap();
}
