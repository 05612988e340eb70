/// <summary>
/// Transforms one int, or combines two ints into one.
/// </summary>
internal interface IIntTransform
{
    int Transform(int value);
    int Combine(int first, int second);
}
