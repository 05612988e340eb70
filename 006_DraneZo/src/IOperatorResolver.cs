/// <summary>
/// Maps an operator token to the handler that runs it.
/// </summary>
internal interface IOperatorResolver
    {
        OperatorHandler Resolve(OperatorToken token);
    }
