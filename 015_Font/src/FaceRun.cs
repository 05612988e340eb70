/// <summary>
/// Record of a face entry: a name, a location, an enabled flag and a priority, all fixed at
/// construction and exposed through getters with no setters. The three-argument constructor gives a
/// priority of 0.
/// </summary>
internal sealed class FaceRun
{
	private string m_name;
	private string m_location;
	private bool m_enabled;
	private int m_priority;

	public FaceRun(string name, string location, bool enabled)
	{
		m_name = name;
		m_location = location;
		m_enabled = enabled;
		m_priority = 0;
	}

	public FaceRun(string name, string location, bool enabled, int priority)
	{
		m_name = name;
		m_location = location;
		m_enabled = enabled;
		m_priority = priority;
	}

	public string GetName()
	{
		return m_name;
	}

	public string GetLocation()
	{
		return m_location;
	}

	public bool IsEnabled()
	{
		return m_enabled;
	}

	public int GetPriority()
	{
		return m_priority;
	}
}
