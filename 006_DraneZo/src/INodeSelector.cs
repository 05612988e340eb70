/// <summary>
/// Renderer that selects Element6 nodes by attribute keys and fetches named cloneable components.
/// </summary>
internal interface INodeSelector : IRenderer4 {
    System.Collections.Generic.List<Element6> SelectNodes(System.Collections.Generic.List<AttributeKey3> keys);
    TValue GetComponent<TValue>(string name) where TValue : ICloneableValue;
}
