internal sealed class DefaultVectorPainter : Strategy {
    /// <summary>
    /// Returns the tag under which this strategy is saved.
    /// </summary>
    public override string SaveTag() {
        return StringDecoder2.GetString(1579421536);
    }
}
