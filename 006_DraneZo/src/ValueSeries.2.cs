/*
 * Keeps one float per color of a ColorTableBase, indexed by position. A fill value is used for new
 * or reset slots, and a current index is tested by HasValueAboveThreshold. Replacing the table
 * resizes the array but keeps the existing values.
 */
using System;
using Aspose.Doc.lang;
using Aspose.Doc.Layout;

internal sealed class ValueSeries
{
	public static readonly float DefaultValue;

	internal int index = 1;

	internal ColorTableBase source;

	internal float[] values;

	public float fillValue;

	internal bool isEnabled;

	public ValueSeries(ColorTableBase colorTable)
	{
		ResetFillValue();
		SetSource(colorTable);
	}

	static ValueSeries()
	{
		// 0.35 mm converted to points; HasValueAboveThreshold uses the same 0.35 mm as its limit.
		DefaultValue = LayoutMath.MillimetersToPoints(35f / 100f);
	}

	private void ResetFillValue()
	{
		fillValue = DefaultValue;
	}

	public ColorTableBase GetSource()
	{
		return source;
	}

	public void SetSource(ColorTableBase colorTable)
	{
		source = colorTable;
		if (values == null)
		{
			values = new float[colorTable.GetColors().Length];
			FillValues(fillValue);
			return;
		}
		// Resizing keeps the overlapping part. For example, 3 old values and a 5-color table keep
		// slots 0 to 2 and set slots 3 and 4 to fillValue.
		float[] array = new float[colorTable.GetColors().Length];
		ArrayFillHelper.Fill(array, 0, array.Length, fillValue);
		for (int i = 0; i < values.Length && i < array.Length; i++)
		{
			array[i] = values[i];
		}
		values = array;
	}

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int value)
	{
		index = value;
	}

	public void FillValues(float value)
	{
		fillValue = value;
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = value;
		}
	}

	public bool GetIsEnabled()
	{
		return isEnabled;
	}

	public void SetIsEnabled(bool value)
	{
		isEnabled = value;
		// Disabling resets only fillValue; the stored values stay as they are.
		if (!value)
		{
			fillValue = DefaultValue;
		}
	}

	public bool HasValueAboveThreshold()
	{
		// An index past the end gives false, and so does any value at or below 0.35 mm.
		if (index > values.Length - 1)
		{
			return false;
		}
		float millimeters = LayoutMath.PointsToMillimeters(values[index]);
		if (millimeters <= 35f / 100f)
		{
			return false;
		}
		return true;
	}

	public float GetValue(int position)
	{
		// Out-of-range positions fall back to 1, so the array needs at least two entries.
		if (position < 0 || position > values.Length - 1)
		{
			position = 1;
		}
		return values[position];
	}

	public void SetValue(float value, int position)
	{
		// Uses the same fallback to position 1 as GetValue.
		if (position < 0 || position > values.Length - 1)
		{
			position = 1;
		}
		values[position] = value;
	}

	public ColorValue GetItem(int position)
	{
		return source.GetItem(position);
	}

	internal void ScaleValues(float factor)
	{
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = values[i] * factor;
		}
	}

	public object Clone()
	{
		// The copy gets a cloned table and its own values array; index is not copied and stays 1.
		ValueSeries copy = new ValueSeries(source);
		copy.SetSource((ColorTableBase)source.Clone());
		copy.isEnabled = isEnabled;
		copy.fillValue = fillValue;
		copy.values = new float[values.Length];
		Array.Copy(values, copy.values, values.Length);
		return copy;
	}
}
