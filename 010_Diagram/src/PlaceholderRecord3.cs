/// <summary>
/// Labeled integer token built with fixed arguments: 1, a table string and a code.
/// </summary>
internal sealed class PlaceholderRecord3: LabeledIntToken {
public PlaceholderRecord3() : base(1,StringTable.GetString2(-231447738),1073741907){
}
}
