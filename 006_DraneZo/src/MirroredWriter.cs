/// <summary>
/// A writer that also feeds a content reader when the gqpi tracking check is on. The stream given
/// to __nc9bdedfbe482f659b242a7d6 is loaded into that reader before the base handles it. Each
/// character of written text is passed to IndexOf before base.WriteText runs.
/// </summary>
internal sealed class MirroredWriter : WriterBase
{
    private readonly IContentReader contentReader;

    /// <summary>
    /// contentReader is created only when tracking is on at construction, and gxdm receives a bool
    /// array one longer than WriterBase.gxdi.
    /// </summary>
    internal MirroredWriter(DocumentContext5 context, FontStyle3 fontStyle, IRenderSettings settings, ArchitectureKind architecture) : base(context, fontStyle, settings, architecture) { bnvy = BuildName();
        gxdu(new SectionWriter(context, this));
        gxdo((char)WriterBase.gxdi);
        gxdm(new bool[WriterBase.gxdi + 1]); if (IsTracking()) { contentReader = settings.__n4ab8f9db7218f049cc3e4aef(false, false); } }

    internal override string GetKindName() { return StringTable5.Lookup(-845090335); }

    public override void __nc9bdedfbe482f659b242a7d6(System.IO.Stream stream) { if (IsTracking()) { contentReader.LoadWithOptions(stream, true, false); } base.__nc9bdedfbe482f659b242a7d6(stream); }

    private bool IsTracking() { return gqpi.IsTrackingEnabled(); }

    internal override void WriteText(string text) { if (IsTracking()) { for (int i = 0; i < text.Length; i++) {
        contentReader.IndexOf(text[i]); } } base.WriteText(text); }

    /// <summary>
    /// Starts from bnwo and appends one of three suffixes when bnwd, bnwc or both are true. It then
    /// removes every occurrence of another looked-up string and returns the pooled builder only
    /// after ToString.
    /// </summary>
    private string BuildName() { System.Text.StringBuilder builder = StringBuilderPool.funb();
        builder.Append(bnwo());
        if (bnwd() && bnwc()) { builder.Append(StringTable5.Lookup(-845090319)); }
        else if (bnwd()) { builder.Append(StringTable5.Lookup(-845090417)); } else if (bnwc()) { builder.Append(StringTable5.Lookup(-845090413)); }
        string name = builder.Replace(StringTable5.Lookup(-844756260), string.Empty).ToString();
        StringBuilderPool.func(builder);
        return name; }
}
