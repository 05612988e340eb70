/// <summary>
/// Abstract base holding a point array and text fragments grouped as lines, each line a list of
/// TextFragment. The constructor goes through the public setters. The getters return the stored
/// references, so changing the returned array or lists changes this object.
/// </summary>
internal abstract class TextPathBase
{
	private DraneZo.Point[] _innerPoints;
	private global::System.Collections.Generic.List<global::System.Collections.Generic.List<DraneZo.Text.TextFragment>> _fragments;
	protected TextPathBase(global::System.Collections.Generic.List<global::System.Collections.Generic.List<DraneZo.Text.TextFragment>> fragments, DraneZo.Point[] innerPoints)
	{
		SetPoints(innerPoints);
		SetFragmentLines(fragments);
	}
	public DraneZo.Point[] GetPoints()
	{
		return _innerPoints;
	}
	public void SetPoints(DraneZo.Point[] value)
	{
		_innerPoints = value;
	}
	public global::System.Collections.Generic.List<global::System.Collections.Generic.List<DraneZo.Text.TextFragment>> GetFragmentLines()
	{
		return _fragments;
	}
	public void SetFragmentLines(global::System.Collections.Generic.List<global::System.Collections.Generic.List<DraneZo.Text.TextFragment>> value)
	{
		_fragments = value;
	}
}
