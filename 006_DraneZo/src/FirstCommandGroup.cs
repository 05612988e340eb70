/// <summary>
/// Visible, named value group whose static registry, built once, maps one looked-up keyword to the
/// SingleOption default. All instances share that registry through GetCommands. The group reports
/// the FirstCommandGroup kind and gives FallbackValue as its default command.
/// </summary>
internal sealed class FirstCommandGroup : CodecBase {
    private static readonly Registry2<CssValue> commands;

    static FirstCommandGroup() {
        commands = new Registry2<CssValue>();
        commands.Add(StringTable5.Lookup(-844740210), Registry6.Defaults.SingleOption);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string Name() {
        return StringTable5.Lookup(-844952474);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 Kind() {
        return ValueKind3.FirstCommandGroup;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsHidden() {
        return false;
    }

    public override CssValue DefaultCommand() {
        return Registry6.Defaults.FallbackValue;
    }

    public override Registry2<CssValue> GetCommands() {
        return commands;
    }
}
