/// <summary>
/// Declares a pair of FontProgramRef values, first and second.
/// </summary>
internal interface IPairProvider {
    FontProgramRef GetFirst();

    FontProgramRef GetSecond();
}
