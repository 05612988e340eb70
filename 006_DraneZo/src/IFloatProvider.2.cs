/*
 * Single-method source of one float value.
 */
#pragma warning disable CS1591
internal interface IFloatProvider
{
	float GetValue();
}
#pragma warning restore CS1591
