/// <summary>
/// Binary operation that merges two operands.
/// </summary>
internal sealed partial class Merger : BinaryOperation
{
    protected override BinaryOperation Update(ListBackedPropertyHost left, ListBackedPropertyHost right)
    {
        // Builds a new merger from the given operands, keeping the lifted-to-null setting of this
        // one.
        return new Merger(left, right, GetIsLiftedToNull());
    }
}
