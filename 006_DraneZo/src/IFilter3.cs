/// <summary>
/// Single-method contract that processes the FontNameParser passed in.
/// </summary>
internal interface IFilter3
{
    void Process(FontNameParser linkElements);
}
