/// <summary>
/// Pair6 entry created with the fixed base values 1 and 19 that carries one QueryDefinition, which
/// GetPayload returns unchanged.
/// </summary>
internal sealed class ValueRecord2 : Pair6
{

    private QueryDefinition operand;

    public ValueRecord2(QueryDefinition operand) : base(1,19) {
        this.operand = operand;
    }

    public QueryDefinition GetPayload() {
        return operand;
    }
}
