/*
 * A float stack over a List whose end is the top; Pop and Peek never throw on an empty stack.
 */
using System.Collections.Generic;

internal sealed class FloatStack
{
	private List<float> values = new List<float>();

	internal FloatStack()
	{
	}

	internal void Push(float value)
	{
		values.Add(value);
	}

	internal void Pop()
	{
		if (values.Count == 0)
		{
			return;
		}
		values.RemoveAt(values.Count - 1);
	}

	internal float Peek()
	{
		if (values.Count <= 0)
		{
			// An empty stack returns float.MinValue as a marker value.
			return float.MinValue;
		}
		return values[values.Count - 1];
	}

	internal float Sum()
	{
		// Adds every stored value; an empty stack sums to 0.
		float sum = 0f;
		foreach (float item in values)
		{
			float value = item;
			sum += value;
		}
		return sum;
	}

	internal void Clear()
	{
		values.Clear();
	}
}
