/*
 * Contract for reading and setting an enabled state.
 */
using DraneZo;


#pragma warning disable 1591

internal interface IToggleable
{
	bool IsEnabled();
	void SetEnabled(bool enabled);
}

#pragma warning restore 1591
