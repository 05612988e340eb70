/// <summary>
/// Combine returns an ObjectValue made from two; Apply takes three and returns nothing.
/// </summary>
internal interface IPairCombiner
{
    ObjectValue Combine(ObjectValue p0, ObjectValue p1);
    void Apply(ObjectValue p0, ObjectValue p1, ObjectValue p2);
}
