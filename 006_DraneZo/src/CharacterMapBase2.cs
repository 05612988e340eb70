/*
 * Fills a lookup table from text lines that match one pattern, either read from an embedded
 * resource or given as an array. Each matching line adds a hex code under a name, and lines that
 * do not match are skipped. ReadChar looks a string up in that table and returns the result as a
 * char.
 */
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using DraneZo.Text;

internal abstract class CharacterMapBase2 : ICharReader
{
    private LookupTableBase table;

    /// <summary>
    /// The pattern must define the two named groups read in ParseLine.
    /// </summary>
    private Regex linePattern = RegexManager.CreateRegex(StringTable5.Lookup(-844143499));

    public CharacterMapBase2(string resourceName)
    {
        table = new LookupTableBase();
        LoadResource(resourceName);
    }

    public CharacterMapBase2(string[] lines)
    {
        table = new LookupTableBase();
        LoadLines(lines);
    }

    public char ReadChar(string str)
    {
        // The cast through ushort keeps only the low 16 bits; e.g. 0x1F600 becomes 0xF600.
        return (char)(ushort)table.__nf42ee46420b94ed3cdec66ab(str);
    }

    private void LoadResource(string resourceName)
    {
        string fullName = StringTable5.Lookup(-844143402) + resourceName;
        Assembly assembly = Assembly.GetExecutingAssembly();
        // The resource name is a fixed prefix plus the given name.
        Stream resource = PlatformHelper.OpenEmbeddedResourceIn(fullName, StringTable5.Lookup(-844178368), assembly);
        using (Stream stream = resource)
        {
            using (StreamReader reader = new StreamReader(stream))
            {
                // Reads one line per pass until MathHelper.apci(reader) returns true.
                while (!MathHelper.apci(reader))
                    ParseLine(reader.ReadLine());
            }
        }
    }

    private void LoadLines(string[] lines)
    {
        foreach (string str in lines)
            ParseLine(str);
    }

    private void ParseLine(string str)
    {
        Match match = linePattern.Match(str);
        if (match.Success)
        {
            // The code group is parsed as hexadecimal, so 0041 becomes 65; text that is not valid
            // hex throws FormatException.
            int code = int.Parse(match.Groups[StringTable5.Lookup(-844785021)].Value, NumberStyles.HexNumber);
            string name = match.Groups[StringTable5.Lookup(-844143483)].Value;
            table.Add(code, name);
        }
    }
}
