using System;
using System.Globalization;
using System.Text;

internal sealed class SpaceSeparatedFloats : TextValueBase
{
	protected override TextValueBase CloneValue()
	{
		SpaceSeparatedFloats clone = new SpaceSeparatedFloats();
		// Copies by round-tripping through text, so the clone owns a separate array.
		clone.ParseText(ToText());
		return clone;
	}

	/// <summary>
	/// Parses a space-separated string of float values and stores them as the underlying float array.
	/// </summary>
	/// <param name="initString">A string of float values separated by spaces (e.g., "1.0 2.0 3.0").</param>
	/// <returns>Always true.</returns>
	public override bool ParseText(string initString)
	{
		string trimmed = initString.Trim(' '); // trim spaces
		// Blank or all-space input leaves the current data unchanged.
		if (trimmed.Length > 0)
		{
			string[] parts = trimmed.Split(' ');
			SetData(new float[parts.Length]);

			for (int i = 0; i < parts.Length; i++)
			{
				((float[])GetData())[i] = NumberParser.ParseFloat(parts[i]);
			}
		}

		return true;
	}

	/// <summary>
	/// Returns a string representation of the current float array, each value followed by a space.
	/// </summary>
	/// <returns>A string with all stored float values, separated by spaces.</returns>
	public override string ToText()
	{
		StringBuilder sb = new StringBuilder();

		foreach (float value in (float[])GetData())
		{
			// Invariant culture keeps '.' as the decimal separator; the trailing space is removed
			// by ParseText's trim.
			sb.Append(value.ToString(CultureInfo.InvariantCulture)).Append(' ');
		}

		return sb.ToString();
	}
}
