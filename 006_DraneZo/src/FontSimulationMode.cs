/// <summary>
/// Describes the extra type of a font.
/// </summary>
internal enum FontSimulationMode
{
    /// <summary>
    /// None is 0, the value of a new field or default(FontSimulationMode); the other members follow
    /// as 1 to 3.
    /// </summary>
    None,
    ItalicSimulation,
    BoldSimulation,
    BoldItalicSimulation
}
