/// <summary>
/// Models a toggle-kind device that reports itself clipped and turns two flags into signal levels
/// whose polarity follows its tag's operating mode. Two private routines reset the primary or
/// secondary channel set between BeginUpdate and EndUpdate.
/// </summary>
internal sealed class DeviceController : DeviceBase, IDeviceHost, IContainerNode2, IInputSource, System.IDisposable {
    public DeviceController(string name, ChannelOptions options, DeviceSettings settings) : base(options) {
        SetName(name);
        SetDirection(settings);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsClipped() {
        return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override DeviceKind GetSnapshot() {
        return DeviceKind.Toggle;
    }
    public override void SetFlags(bool primary, bool secondary) {
        // Either flag first refreshes the tag from its own options, so the mode read next reflects
        // that refresh.
        if (primary | secondary) {
            SetTag(GetTag().GetOptions());
        }
        // Normal mode maps primary to High and secondary to Low, and any other mode swaps them;
        // with both flags set, the primary level is inserted first.
        bool isNormal = GetTag().GetMode() == OperatingMode.Normal;
        if (primary) {
            Insert(isNormal ? SignalLevel.High : SignalLevel.Low);
        }
        if (secondary) {
            Insert(isNormal ? SignalLevel.Low : SignalLevel.High);
        }
    }
    private void ResetPrimaryChannels() {
        // Fills, strokes and shades return to Default while frame, overlay and clip are cleared to
        // None.
        GetTag().BeginUpdate();
        GetTag().SetPrimaryFill(Channel.Default);
        GetTag().SetPrimaryStroke(Channel.Default);
        GetTag().SetPrimaryShade(Channel.Default);
        SetFrame(Channel.None);
        SetOverlay(Channel.None);
        SetClip(Channel.None);
        GetTag().EndUpdate();
    }
    private void ResetSecondaryChannels() {
        GetTag().BeginUpdate();
        GetTag().SetSecondaryFill(Channel.Default);
        GetTag().SetSecondaryStroke(Channel.Default);
        GetTag().SetSecondaryShade(Channel.Default);
        SetCell(Channel.None);
        SetBadge(Channel.None);
        SetGlow(Channel.None);
        GetTag().EndUpdate();
    }
}
