/// <summary>
/// Normalizes one integer and combines two integers into one.
/// </summary>
internal interface INormalizer
{
    int Normalize(int value);

    int Combine(int first, int second);
}
