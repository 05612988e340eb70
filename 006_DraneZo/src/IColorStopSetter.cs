/// <summary>
/// Sets a float value for a Color on a given int channel.
/// </summary>
internal interface IColorStopSetter
{
	void SetColorStop(int channel, System.Drawing.Color c, float value);
}
