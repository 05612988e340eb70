/// <summary>
/// Declares one conversion that takes a dhl value and returns a har value.
/// </summary>
internal interface IConverter3
{
	har Convert(dhl shaper);
}
