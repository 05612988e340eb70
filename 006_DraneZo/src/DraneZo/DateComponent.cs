using System.Xml.Serialization;

namespace DraneZo;

/// <summary>
/// Represents component of date entity
/// </summary>
public class DateComponent
{
    private int format;

    /// <summary>
    /// Gets or Sets component format
    /// </summary>
    /// <value>Format of Component</value>
    [XmlAttribute("format")]
    public int Format
    {
        get
        {
            return format;
        }

        set
        {
            format = value;
        }
    }

    /// <summary>
    /// Get char format.
    /// </summary>
    /// <param name="ch">char signature of format</param>
    public string GetFormat(char ch)
    {
        // Repeats the char Format times, e.g. 'y' with Format 4 gives "yyyy"; zero gives an empty
        // string and a negative value throws.
        return new string(ch, Format);
    }
}
