using System;

internal class StatusEventArgs : EventArgs
{
	private int m_nStatus;

	private bool m_bFlagged;

	private PackageEntry m_oContext;

	private StyleKind4 m_oSource;

	private string m_sName;

	private long m_lOffset;

	private long m_lLength;

	internal StatusEventArgs(string name, StyleKind4 source)
	{
		m_sName = name;
		m_oSource = source;
	}

	public int GetStatus()
	{
		return m_nStatus;
	}

	public void SetStatus(int num)
	{
		m_nStatus = num;
	}

	public PackageEntry GetContext()
	{
		return m_oContext;
	}

	public void SetContext(PackageEntry context)
	{
		m_oContext = context;
	}

	public bool IsFlagged()
	{
		return m_bFlagged;
	}

	public void SetFlag(bool flag)
	{
		// Uses OR, so after the flag has been set to true it cannot go back to false.
		m_bFlagged |= flag;
	}

	public StyleKind4 GetSource()
	{
		return m_oSource;
	}

	public void SetSource(StyleKind4 source)
	{
		m_oSource = source;
	}

	public string GetName()
	{
		return m_sName;
	}

	public void SetName(string sName)
	{
		m_sName = sName;
	}

	public long GetOffset()
	{
		return m_lOffset;
	}

	public void SetOffset(long offset)
	{
		m_lOffset = offset;
	}

	public long GetLength()
	{
		return m_lLength;
	}

	public void SetLength(long length)
	{
		m_lLength = length;
	}
}
