/// <summary>
/// Groups getters for an operator, its operands, a context and resources.
/// </summary>
internal interface IOperatorInfo
{
    jrc GetOperator();

    ekq GetOperands();

    tpu GetContext();

    luf GetResources();
}
