/*
 * A setting that holds a float array. ParseValue fills the array from the text after the first two
 * characters, and WriteTo hands it to the writer's paint state. ToString rebuilds the key followed
 * by a comma-separated list ending in ';'.
 */
using System.Text;

internal sealed class FloatListValue : SettingBase2
{
	private float[] values;

	public override string SerializedKey()
	{
		return StringTable2.ezih(937167660);
	}

	public float[] GetValues()
	{
		return values;
	}

	public void SetValues(float[] A_0)
	{
		values = A_0;
	}

	public override int ParseValue(string A_0)
	{
		// Text of two characters or fewer leaves values as it was, possibly null; the result is 0
		// either way.
		if (A_0.Length > 2)
		{
			ValueReader3 reader = new ValueReader3(A_0.Substring(2), StringTable2.ezih(937167852));
			// The array is sized from the reader's count before reading, and each item is parsed
			// with SettingBase2.bymo as the format provider.
			values = new float[reader.ggfo()];
			int num = 0;
			while (reader.ggfm())
			{
				values[num++] = float.Parse(reader.ggfn(), SettingBase2.bymo);
			}
		}
		return 0;
	}

	public override void WriteTo(IWriterContext A_0)
	{
		IPaintState paintState = A_0.GetResult();
		paintState.__n83097818c7220e423ff7501d(values, false);
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder(StringTable2.ezih(937167660));
		// Null values prints as an empty list.
		float[] array = GetValues() ?? new float[0];
		foreach (float num in array)
		{
			stringBuilder.Append(__n4ae2c90c3126bb9562d24a92(num, null));
			stringBuilder.Append(',');
		}
		// Drops the trailing comma, so two values give two items joined by one comma.
		if (array.Length > 0)
		{
			stringBuilder.Remove(stringBuilder.Length - 1, 1);
		}
		stringBuilder.Append(';');
		return stringBuilder.ToString();
	}
}
