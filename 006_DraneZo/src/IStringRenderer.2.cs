/// <summary>
/// Produces a string from a StringBuilder that is passed in.
/// </summary>
internal interface IStringRenderer
{
    string Format(System.Text.StringBuilder builder);
}
