/*
 * Contract exposing a minimum and a maximum float value.
 */
#pragma warning disable 1591
internal interface IFloatPair
{
	float GetMinValue();
	float GetMaxValue();
}
