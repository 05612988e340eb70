/// <summary>
/// Simulation values where BoldItalicSimulation, 3, equals ItalicSimulation 1 plus BoldSimulation
/// 2.
/// </summary>
internal enum FontSimulation
{
    None = 0,
    ItalicSimulation = 1,
    BoldSimulation = 2,
    BoldItalicSimulation = 3,
}
