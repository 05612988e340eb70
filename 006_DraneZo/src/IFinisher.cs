/// <summary>
/// Exposes one parameterless Finish call returning nothing.
/// </summary>
internal interface IFinisher
{
    void Finish();
}
