/// <summary>
/// A mutable point holding three floats. Clone copies the coordinates and attaches a cloned render
/// settings object.
/// </summary>
internal sealed class Point3D : IGroupItem
{
	private float m_x;
	private float m_y;
	private float m_z;

	public Point3D(float x, float y, float z)
	{
		m_x = x;
		m_y = y;
		m_z = z;
	}

	public float GetZ()
	{
		return m_z;
	}

	public void SetZ(float z)
	{
		m_z = z;
	}

	public override object Clone()
	{
		var clone = new Point3D(m_x, m_y, m_z);
		clone.SetRenderSettings((RenderSettings6)GetRenderSettings().Clone());
		return clone;
	}

	public float GetX()
	{
		return m_x;
	}

	public void SetX(float x)
	{
		m_x = x;
	}

	public float GetY()
	{
		return m_y;
	}

	public void SetY(float y)
	{
		m_y = y;
	}
}
