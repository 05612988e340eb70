/// <summary>
/// Simulated font styles: none, italic, bold, or bold and italic.
/// </summary>
internal enum SimulationStyle
{
	None,
	ItalicSimulation,
	BoldSimulation,
	BoldItalicSimulation
}
