/*
 * Builds a lookup from text to character codes, either from an embedded resource read line by line
 * or from a string array. Both sources go through ParseLine, which matches each line against one
 * regular expression and stores the hex code and the text from two named groups in the map.
 * ParseCharCode then answers queries from that map, so a loaded instance is read-only in use.
 */
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using DraneZo.Text;

internal abstract class CharacterMapBase : IStringIndexer
{
	private BaseMap map;

	private Regex linePattern = RegexManager.CreateRegex(StringDecoder2.GetString(1581130577));

	public CharacterMapBase(string A_0)
	{
		map = new BaseMap();
		Load(A_0);
	}

	public CharacterMapBase(string[] A_0)
	{
		map = new BaseMap();
		Load(A_0);
	}

	public char ParseCharCode(string A_0)
	{
		return (char)map.__n37a885ca134f87d8a0cbf640(A_0);
	}

	private void Load(string A_0)
	{
		// The resource name is a fixed prefix plus the caller's name, and lines are consumed until
		// the end of the stream.
		using (StreamReader streamReader = new StreamReader(Environment2.OpenResource(StringDecoder2.GetString(1581130550) + A_0, StringDecoder2.GetString(1581210390), Assembly.GetExecutingAssembly())))
		{
			while (!PdfUtility.AtEndOfStream(streamReader))
			{
				ParseLine(streamReader.ReadLine());
			}
		}
	}

	private void Load(string[] A_0)
	{
		string[] array = A_0;
		foreach (string text in array)
		{
			ParseLine(text);
		}
	}

	private void ParseLine(string A_0)
	{
		Match match = linePattern.Match(A_0);
		// Lines that do not match the pattern are skipped silently, so blank or comment lines do
		// nothing.
		if (match.Success)
		{
			// The code group is read as hex, so a captured "41" stores 65.
			int num = int.Parse(match.Groups[StringDecoder2.GetString(1580467732)].Value, NumberStyles.HexNumber);
			string text = match.Groups[StringDecoder2.GetString(1581130721)].Value;
			map.efrl(num, text);
		}
	}
}
