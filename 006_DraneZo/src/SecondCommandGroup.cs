/// <summary>
/// Visible colour keyword group whose static registry maps five looked-up keywords to the
/// PrimaryKeyword through FifthKeyword defaults, in that order. The registry is built once and
/// shared by all instances through GetCommands. DefaultCommand returns PrimaryKeyword, the value of
/// the first registered keyword, and Kind reports SecondCommandGroup.
/// </summary>
internal sealed class SecondCommandGroup : ColorKeywordBase {
    private static Registry2<CssValue> commands;

    static SecondCommandGroup() {
        commands = new Registry2<CssValue>();
        commands.Add(StringTable5.Lookup(-844725559), Registry6.Defaults.PrimaryKeyword);
        commands.Add(StringTable5.Lookup(-845019612), Registry6.Defaults.SecondKeyword);
        commands.Add(StringTable5.Lookup(-844703021), Registry6.Defaults.ThirdKeyword);
        commands.Add(StringTable5.Lookup(-844988577), Registry6.Defaults.FourthKeyword);
        commands.Add(StringTable5.Lookup(-844988575), Registry6.Defaults.FifthKeyword);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string Name() {
        return StringTable5.Lookup(-844673553);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 Kind() {
        return ValueKind3.SecondCommandGroup;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsHidden() {
        return false;
    }

    public override CssValue DefaultCommand() {
        return Registry6.Defaults.PrimaryKeyword;
    }

    public override Registry2<CssValue> GetCommands() {
        return commands;
    }
}
