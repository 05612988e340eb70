/*
 * Style definition whose only customization is the decoded name it returns.
 */
#nullable disable

internal sealed class LabelProvider13 : StyleDefinition2
{
  protected override string GetStyleName() => StringDecoder2.GetString(1580692459);
}
