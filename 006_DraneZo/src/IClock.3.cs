/// <summary>
/// Supplies elapsed time as a double count of seconds.
/// </summary>
internal interface IClock
{
	double GetElapsedSeconds();
}
