/*
 * Holds seven separate integer counters. Each counter is read and written only through its own
 * Get/Set pair. There is no range check, so a negative value or any other int is stored exactly as
 * given.
 */
namespace DraneZo;

internal sealed class CounterState
{
	private int primary;

	private int secondary;

	private int tertiary;

	private int quaternary;

	private int quinary;

	private int senary;

	private int septenary;

	/// <summary>
	/// Every counter starts at 0, set through its setter. After that, callers can change any one
	/// counter without touching the others.
	/// </summary>
	internal CounterState()
	{
		SetPrimary(0);
		SetSecondary(0);
		SetTertiary(0);
		SetQuaternary(0);
		SetQuinary(0);
		SetSenary(0);
		SetSeptenary(0);
	}

	internal int GetPrimary()
	{
		return this.primary;
	}

	internal void SetPrimary(int value)
	{
		this.primary = value;
	}

	internal int GetSecondary()
	{
		return this.secondary;
	}

	internal void SetSecondary(int value)
	{
		this.secondary = value;
	}

	internal int GetTertiary()
	{
		return this.tertiary;
	}

	internal void SetTertiary(int value)
	{
		this.tertiary = value;
	}

	internal int GetQuaternary()
	{
		return this.quaternary;
	}

	internal void SetQuaternary(int value)
	{
		this.quaternary = value;
	}

	internal int GetQuinary()
	{
		return this.quinary;
	}

	internal void SetQuinary(int value)
	{
		this.quinary = value;
	}

	internal int GetSenary()
	{
		return this.senary;
	}

	internal void SetSenary(int value)
	{
		this.senary = value;
	}

	internal int GetSeptenary()
	{
		return this.septenary;
	}

	internal void SetSeptenary(int value)
	{
		this.septenary = value;
	}
}
