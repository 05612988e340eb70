/*
 * Writes diagnostic lines to the replaceable Output writer, either through Format with line,
 * column and message or as the bare message. Numeric codes become text through MessageIds and
 * StringTable. WriteErrorCode and both WriteLine overloads add one to WriteCount per line; the
 * WriteFormatted overloads write the same output without counting.
 */
using System;
using System.IO;

internal sealed class ConsoleLogger
{
	/// <summary>
	/// Indexed directly by error code, so codes 0 to 61 are valid; several codes share one
	/// string-table ID and so print the same text.
	/// </summary>
	private static readonly int[] MessageIds =
	{
		1814176425, 1814176388, 1814176401, 1814176104, 1814176069,
		1814176091, 1814176053, 1814176014, 1814176029, 1814176232,
		1814176197, 1814176208, 1814176175, 1814176184, 1814176147,
		1814175848, 1814175822, 1814175780, 1814175807, 1814175763,
		1814175979, 1814175940, 1814175952, 1814175919, 1814175930,
		1814175881, 1814175588, 1814175603, 1814175566, 1814175581,
		1814175528, 1814175495, 1814175506, 1814175713, 1814175740,
		1814175691, 1814175654, 1814175669, 1814175617, 1814175645,
		1814175337, 1814175301, 1814175313, 1814175276, 1814175291,
		1814175254, 1814175469, 1814175480, 1814175445, 1814175392,
		1814175423, 1814175383, 1814175082, 1814175096, 1814175061,
		1814175020, 1814174977, 1814175002, 1814175002, 1814175002,
		1814175002, 1814175209
	};

	public int WriteCount;
	public TextWriter Output = Console.Out;
	public string Format = StringTable.Get(1814176470);

	public ConsoleLogger()
	{
	}

	public void WriteErrorCode(int line, int column, int code)
	{
		string message;
		if (code >= 0 && code < MessageIds.Length)
		{
			message = StringTable.Get(MessageIds[code]);
		}
		else
		{
			// Any code outside 0..61, negatives included, prints a generic string-table prefix
			// followed by the raw number, e.g. code 70 ends in "70".
			message = StringTable.Get(1814175168) + code;
		}
		Output.WriteLine(Format, line, column, message);
		WriteCount++;
	}

	public void WriteLine(int line, int column, string message)
	{
		Output.WriteLine(Format, line, column, message);
		WriteCount++;
	}

	public void WriteLine(string message)
	{
		Output.WriteLine(message);
		WriteCount++;
	}

	/// <summary>
	/// Same output as the matching WriteLine, but WriteCount stays unchanged.
	/// </summary>
	public void WriteFormatted(int line, int column, string message)
	{
		Output.WriteLine(Format, line, column, message);
	}

	public void WriteFormatted(string message)
	{
		Output.WriteLine(message);
	}
}
