/// <summary>
/// Describes a linked value with a short code, kind, factor, label, symbol and description;
/// GetNext, GetBase, Invert and Normalize each return another chained value.
/// </summary>
internal interface IChainedValue
{
    short GetCode();
    IChainedValue GetNext();
    IChainedValue Invert();
    IChainedValue Normalize();
    int GetKind();
    float GetFactor();
    string GetLabel();
    string GetDescription();
    IChainedValue GetBase();
    string GetSymbol();
}
