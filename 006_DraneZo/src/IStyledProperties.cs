/// <summary>
/// String properties that also carry a readable and replaceable cyw style.
/// </summary>
internal interface IStyledProperties : IStringProperties {
    cyw GetStyle();
    void SetStyle(cyw style);
}
