/// <summary>
/// Reads an algorithm identifier and then its optional parameters, in that order, from the info.
/// </summary>
internal sealed class OidParameterHolder
{
    private readonly ObjectIdentifier algorithmId;
    
    private readonly OutputChunk parameters;
    
    public OidParameterHolder(AlgorithmInfo info) {
        this.algorithmId = (ObjectIdentifier)info.ReadNext();
        this.parameters = (OutputChunk)info.ReadNext();
    }
    
    public ObjectIdentifier GetAlgorithmId() {
        return this.algorithmId;
    }
    
    /// <summary>
    /// The index argument is ignored; the first item is always returned, or null when there are no
    /// parameters.
    /// </summary>
    public IStreamBase GetParameterInfo(int index) {
        if (this.parameters == null) {
            return null;
        }
        return Helper.GetItem(this.parameters, 0);
    }
}
