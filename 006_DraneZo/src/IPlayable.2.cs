/// <summary>
/// Single Play operation with no arguments or result.
/// </summary>
internal interface IPlayable
{
    void Play();
}
