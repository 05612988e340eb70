/*
 * Converts one character through CharacterMapper's numeric mapping and returns it as a
 * one-character string.
 */
#nullable disable

internal sealed class CharacterConverter : CharacterMapper2
{
  public override string __ndce529e49516d2613e891b19(char character) => ((char) CharacterMapper.__nfd8fa040ec87ea0a3f7448e0(character)).ToString();
}
