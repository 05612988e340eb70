/// <summary>
/// Model item that stores its name and target, starts active, and does nothing on Reset or in its
/// __nf63639a1497252807e5ada94 override.
/// </summary>
internal sealed class PresetItem: ModelBase {

    /// <summary>
    /// Twelve strings decoded through StringDecoder2 each time an instance is constructed.
    /// </summary>
    private string[] presets = new string[]{StringDecoder2.GetString(1580671978), StringDecoder2.GetString(1580657363), StringDecoder2.GetString(1580657383), StringDecoder2.GetString(1580657396), StringDecoder2.GetString(1580657282), StringDecoder2.GetString(1580657320), StringDecoder2.GetString(1580657336), StringDecoder2.GetString(1580660039), StringDecoder2.GetString(1580660051), StringDecoder2.GetString(1580660064), StringDecoder2.GetString(1580659983), StringDecoder2.GetString(1580722336)};

    public PresetItem(string name, ReportElement target) {
        this.name = name;
        this.target = target;
        isActive = true;
    }

    public override void Reset () {
    }

    public override void __nf63639a1497252807e5ada94 (ReportElement element) {
    }
}
