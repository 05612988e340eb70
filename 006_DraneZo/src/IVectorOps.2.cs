/// <summary>
/// Combines two tnd values into a new one, or blends them into a given result.
/// </summary>
internal interface IVectorOps
{
    tnd Combine(tnd first, tnd second);
    void Blend(tnd first, tnd second, tnd result);
}
