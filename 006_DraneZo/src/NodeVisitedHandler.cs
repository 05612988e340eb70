using DraneZo;
/// <summary>
/// Delegate receiving an IDataDictionary operator and its integer position.
/// </summary>
internal delegate void NodeVisitedHandler(IDataDictionary @operator, int operatorPos);
