internal sealed class QueryOperatorInfo : QueryOperatorBase
{
    private static OperatorTable<ContextItem> operatorTable;

    /// <summary>
    /// Filled once by the static constructor. Every instance returns this same table, so a change
    /// made through GetOperatorTable is seen by all users.
    /// </summary>
    static QueryOperatorInfo()
    {
        operatorTable = new OperatorTable<ContextItem>();
        operatorTable.Add(ResourceStrings.GetText(-924558472), ContextItems.Standard.First);
        operatorTable.Add(ResourceStrings.GetText(-924810815), ContextItems.Standard.Second);
        operatorTable.Add(ResourceStrings.GetText(-924786603), ContextItems.Standard.Third);
        operatorTable.Add(ResourceStrings.GetText(-924754523), ContextItems.Standard.Fourth);
        operatorTable.Add(ResourceStrings.GetText(-924558474), ContextItems.Standard.Fifth);
    }

    public override string CommandName
    {
        get
        {
            return ResourceStrings.GetText(-924505320);
        }
    }

    public override PropertyKey OperatorKind
    {
        get
        {
            return PropertyKey.QueryOperator;
        }
    }

    public override bool IsEnabled
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Matches the first entry added to the table.
    /// </summary>
    public override ContextItem DefaultOperator()
    {
        return ContextItems.Standard.First;
    }

    public override OperatorTable<ContextItem> GetOperatorTable()
    {
        return operatorTable;
    }
}
