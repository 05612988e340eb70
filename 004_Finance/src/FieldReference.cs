/// <summary>
/// Abstract ValueBase subtype that adds no members and passes its unit id to the base constructor.
/// </summary>
internal abstract class FieldReference : ValueBase
{
    public FieldReference(int unitId) : base(unitId)
    {
    }
}
