/*
 * Gives a definition's kind and name.
 */
#pragma warning disable 1591

internal interface IDefinition
{
    DefinitionKind GetKind();

    string GetName();
}
