/// <summary>
/// IPdfDocumentContext and INodeWrapper with one parameterless IsValid that returns a Boolean.
/// </summary>
internal interface IValidatable : IPdfDocumentContext, INodeWrapper
{
    System.Boolean IsValid();
}
