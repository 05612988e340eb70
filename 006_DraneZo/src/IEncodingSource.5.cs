/// <summary>
/// Gives an encoding name and a System.Text.Encoding.
/// </summary>
interface IEncodingSource
{
    string GetName();
    System.Text.Encoding Encoding();
}
