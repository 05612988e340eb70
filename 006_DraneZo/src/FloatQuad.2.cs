/// <summary>
/// Four float edges (left, top, right, bottom) stored as given, with no ordering checks. Clone
/// copies the four values into a new instance and gives it the object that ghau() returns for the
/// current content, obtained through the inherited GetContent and SetContent.
/// </summary>
internal sealed class FloatQuad : tat
{
	private float left;

	private float top;

	private float right;

	private float bottom;

	public FloatQuad(float value0, float value1, float value2, float value3)
	{
		left = value0;
		top = value1;
		right = value2;
		bottom = value3;
	}

	public override object Clone()
	{
		FloatQuad obj = new FloatQuad(left, top, right, bottom);
		obj.SetContent((ynd)GetContent().ghau());
		return obj;
	}

	public float GetLeft()
	{
		return left;
	}

	public void SetLeft(float value)
	{
		left = value;
	}

	public float GetTop()
	{
		return top;
	}

	public void SetTop(float value)
	{
		top = value;
	}

	public float GetRight()
	{
		return right;
	}

	public void SetRight(float value)
	{
		right = value;
	}

	public float GetBottom()
	{
		return bottom;
	}

	public void SetBottom(float value)
	{
		bottom = value;
	}
}
