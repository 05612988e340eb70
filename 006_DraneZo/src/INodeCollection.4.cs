/// <summary>
/// Node collection contract, enumerable as IDeclarationBlock, with lookup by string name, an array
/// of mav children and a name setter.
/// </summary>
internal interface INodeCollection : IDeclarationBlock, IXmlNodeWrapper, vmz, System.Collections.Generic.IEnumerable<IDeclarationBlock>, System.Collections.IEnumerable
{
    IDeclarationBlock this[string name] { get; }
    mav[] GetChildren();
    void SetName(string name);
}
