/// <summary>
/// Single-method contract that hands an operator collector to the implementer.
/// </summary>
internal interface IAttributeReceiver
{void Receive(IOperatorCollector p0);
}
