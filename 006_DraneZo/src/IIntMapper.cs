/// <summary>
/// Integer mapping with a one-argument transform and a two-argument combine.
/// </summary>
internal interface IIntMapper
{
    int Transform(int value);
    int Combine(int first, int second);
}
