/// <summary>
/// Service hub whose Select, Filter and Clone calls each return an INodeSelector, so calls chain.
/// The With variants also take named OperatorOperand variables.
/// </summary>
internal interface INodeSelector : IServiceHub {
    INodeSelector Select(string expression);
    INodeSelector SelectWith(string expression, System.Collections.Generic.Dictionary<string, OperatorOperand> variables);
    INodeSelector Clone();
    INodeSelector Filter(string expression);
    INodeSelector FilterWith(string expression, System.Collections.Generic.Dictionary<string, OperatorOperand> variables);
}
