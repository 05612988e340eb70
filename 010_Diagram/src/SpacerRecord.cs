/// <summary>
/// Labeled integer token built with fixed arguments: 1, a table string and a code.
/// </summary>
internal sealed class SpacerRecord: LabeledIntToken {
public SpacerRecord(): base(1,StringTable.GetString2(-231448511),1073742042){
}
}
