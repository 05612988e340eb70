/// <summary>
/// Font style simulations, where BoldItalicSimulation's 3 equals ItalicSimulation's 1 plus
/// BoldSimulation's 2.
/// </summary>
internal enum FontSimulation
{
	None = 0,
	ItalicSimulation = 1,
	BoldSimulation = 2,
	BoldItalicSimulation = 3
}
