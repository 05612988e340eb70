/*
 * Holds paragraph flow and indent settings behind get/set method pairs. No setter checks or clamps
 * its value, so any range rules belong to callers.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InterfaceVersion((VersionKind)3)]
internal sealed class ParagraphFormat
{
	private bool keepTogether;

	private bool keepWithNext;

	private int indentLevel;

	private float leftIndent;

	private float hangingIndent;

	/// <summary>
	/// Starts at indent level 3, left indent 2.5 and hanging indent 0.5 through the setters; both
	/// keep flags start false.
	/// </summary>
	public ParagraphFormat()
	{
		SetIndentLevel(3);
		SetLeftIndent(2.5f);
		SetHangingIndent(0.5f);
	}

	public bool GetKeepTogether()
	{
		return keepTogether;
	}

	public void SetKeepTogether(bool value)
	{
		keepTogether = value;
	}

	public bool GetKeepWithNext()
	{
		return keepWithNext;
	}

	public void SetKeepWithNext(bool value)
	{
		keepWithNext = value;
	}

	public int GetIndentLevel()
	{
		return indentLevel;
	}

	public void SetIndentLevel(int value)
	{
		indentLevel = value;
	}

	public float GetLeftIndent()
	{
		return leftIndent;
	}

	public void SetLeftIndent(float value)
	{
		leftIndent = value;
	}

	public float GetHangingIndent()
	{
		return hangingIndent;
	}

	public void SetHangingIndent(float value)
	{
		hangingIndent = value;
	}
}
