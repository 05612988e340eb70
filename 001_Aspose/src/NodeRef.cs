/*
 * SetPath always stores the path. When splitting it on '%' yields segments, it keeps them in
 * reverse order in Segments; otherwise Segments keeps its previous value.
 */
using System;

internal sealed class NodeRef
{
	public string[] Segments;

	public int FirstIndex;

	public int LastIndex;

	private string path;

	public NodeRef()
	{
	}

	public string GetPath()
	{
		return path;
	}

	public void SetPath(string value)
	{
		string[] array = StringHelper.SplitTrimmed(value, '%');
		if (array.Length != 0)
		{
			Array.Reverse(array);
			Segments = array;
		}
		path = value;
	}
}
