/// <summary>
/// Contract for storing and returning one StatePair attribute.
/// </summary>
internal interface IAttributeHolder
{
    void SetAttribute(StatePair attribute);

    StatePair GetAttribute();
}
