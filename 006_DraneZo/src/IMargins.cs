internal interface IMargins
{
	/// <summary>
	/// All four margins are whole ints, with no fractional values.
	/// </summary>
	int Left();

	int Top();

	int Right();

	int Bottom();
}
