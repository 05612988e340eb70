/// <summary>
/// Holds eight independent boolean flags and has no behavior of its own.
/// </summary>
internal sealed class RecordFlags
{
	internal bool FlagOne;

	internal bool FlagTwo;

	internal bool FlagThree;

	internal bool FlagFour;

	internal bool FlagFive;

	internal bool FlagSix;

	internal bool FlagSeven;

	internal bool FlagEight;
}
