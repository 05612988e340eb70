/// <summary>
/// Reads and returns a label string.
/// </summary>
internal interface ILabelReader
{
    string ReadLabel();
}
