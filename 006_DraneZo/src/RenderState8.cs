/*
 * Holds a MaskMode, an int array, seven boolean flags and a list of ElementListener objects, each
 * behind a plain getter, and all but the list behind a setter. No member validates or derives a
 * value. The only logic is the constructor, which fixes the starting flag values.
 */
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class RenderState8 : ConversionSettings, IIntArrayHolder, IVisibility
{
	/// <summary>
	/// Null until SetValues is called; GetValues returns the stored array itself, not a copy.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[] m_SList;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private MaskMode m_pwdFormat;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool m_caseSensetive;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool m_enableMaxLength;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool m_enableMinLength;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool m_enableNumericalOnly;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool m_enableAlphabeticalOnly;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool m_isFirstPassed;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool m_enableRepeatMaxTime;

	/// <summary>
	/// Readonly and created with the instance, so GetChildren never returns null, and callers edit
	/// this very list.
	/// </summary>
	private readonly IList<ElementListener> m_OtherPasswordMasks = new List<ElementListener>();

	/// <summary>
	/// Starts with the default MaskMode, FlagA false, and FlagB, FlagC and FlagF true. FlagD, the
	/// flag read by GetFlagE and the flag read by IsSupported stay false.
	/// </summary>
	public RenderState8()
	{
		SetMode(default(MaskMode));
		SetFlagA(false);
		SetFlagB(true);
		SetFlagC(true);
		SetFlagF(true);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int[] GetValues()
	{
		return m_SList;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetValues(int[] value)
	{
		m_SList = value;
	}

	public MaskMode GetMode()
	{
		MaskMode m_pwdFormat = this.m_pwdFormat;
		return m_pwdFormat;
	}

	public void SetMode(MaskMode value)
	{
		m_pwdFormat = value;
	}

	/// <summary>
	/// FlagA through FlagD, and FlagF, each read and write one field directly, so a stored value
	/// comes back unchanged.
	/// </summary>
	public bool GetFlagA()
	{
		bool m_caseSensetive = this.m_caseSensetive;
		return m_caseSensetive;
	}

	public void SetFlagA(bool value)
	{
		m_caseSensetive = value;
	}

	public bool GetFlagB()
	{
		bool m_enableMaxLength = this.m_enableMaxLength;
		return m_enableMaxLength;
	}

	public void SetFlagB(bool value)
	{
		m_enableMaxLength = value;
	}

	public bool GetFlagC()
	{
		bool m_enableMinLength = this.m_enableMinLength;
		return m_enableMinLength;
	}

	public void SetFlagC(bool value)
	{
		m_enableMinLength = value;
	}

	public bool GetFlagD()
	{
		bool m_enableNumericalOnly = this.m_enableNumericalOnly;
		return m_enableNumericalOnly;
	}

	public void SetFlagD(bool value)
	{
		m_enableNumericalOnly = value;
	}

	/// <summary>
	/// GetFlagE is paired with SetVisible; both use the same field.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public bool GetFlagE()
	{
		bool m_enableAlphabeticalOnly = this.m_enableAlphabeticalOnly;
		return m_enableAlphabeticalOnly;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetVisible(bool value)
	{
		m_enableAlphabeticalOnly = value;
	}

	public IList<ElementListener> GetChildren()
	{
		IList<ElementListener> m_OtherPasswordMasks = this.m_OtherPasswordMasks;
		return m_OtherPasswordMasks;
	}

	internal bool GetFlagF()
	{
		bool m_isFirstPassed = this.m_isFirstPassed;
		return m_isFirstPassed;
	}

	internal void SetFlagF(bool value)
	{
		m_isFirstPassed = value;
	}

	/// <summary>
	/// Paired with __nbc8e2b80bac65dabf1c9b422, which writes the field read here.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal override bool IsSupported()
	{
		bool m_enableRepeatMaxTime = this.m_enableRepeatMaxTime;
		return m_enableRepeatMaxTime;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override void __nbc8e2b80bac65dabf1c9b422(bool value)
	{
		m_enableRepeatMaxTime = value;
	}
}
