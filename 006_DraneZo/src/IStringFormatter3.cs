using System.Text;

/// <summary>
/// Produces a formatted string from a supplied StringBuilder.
/// </summary>
internal interface IStringFormatter3
{
    string Format(StringBuilder builder);
}
