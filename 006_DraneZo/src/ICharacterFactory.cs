/// <summary>
/// Internal-only factory that builds a FieldValue from a text string within the given Document4.
/// </summary>
[ComponentVersion(AttributeTarget.Internal)]
internal interface ICharacterFactory
{
    FieldValue CreateCharacter(string text, Document4 document);
}
