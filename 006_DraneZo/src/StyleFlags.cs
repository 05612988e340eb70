/*
 * Holds three independent boolean switches, named for radio buttons and check boxes, text, and
 * buttons, each read and written through its own getter and setter with no checks; all start
 * false.
 */
using System.Runtime.CompilerServices;

internal sealed class StyleFlags : IToggleSettings
{
	private bool radioButtonsAndCheckBoxes;

	private bool text;

	private bool buttons;

	[SpecialName]
	public bool __n2fdd30eaecaed1e259a5d61e()
	{
		return radioButtonsAndCheckBoxes;
	}

	[SpecialName]
	public void SetFlagA(bool incRadioButtonsAndCheckBoxes)
	{
		radioButtonsAndCheckBoxes = incRadioButtonsAndCheckBoxes;
	}

	[SpecialName]
	public bool __nbad5ee8363a5571202cdc1dc()
	{
		return text;
	}

	[SpecialName]
	public void __nfec9aff69e90bfe4906873f7(bool incText)
	{
		text = incText;
	}

	[SpecialName]
	public bool __n6c205cb2eedef4fe543703de()
	{
		return buttons;
	}

	[SpecialName]
	public void SetFlagC(bool incButtons)
	{
		buttons = incButtons;
	}
}
