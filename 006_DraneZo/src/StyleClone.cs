internal sealed partial class StyleClone : MarkedItem {
    /// <summary>
    /// Writes a single marker through the base WriteMarker helper.
    /// </summary>
    internal override void Write(OutputWriter writer) {
        WriteMarker(writer, StringDecoder2.GetString(1579596465));
    }

    /// <summary>
    /// The copy carries over only the GetKind2 value.
    /// </summary>
    internal override ResourceBase2 Clone() {
        ResourceBase2 clone = new StyleClone(GetKind2());
        return clone;
    }
}
