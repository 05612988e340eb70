/// <summary>
/// Converts a single box input into a font program.
/// </summary>
internal interface IConverter {
FontProgram Convert(BoxInput input);
}
