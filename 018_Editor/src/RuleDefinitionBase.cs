using Aspose;

internal abstract class RuleDefinitionBase
{
    private ReferenceBase reference;
}
