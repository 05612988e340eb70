/// <summary>
/// Child node that holds one ScaledCoordinate, created per instance; GetConfig returns that same
/// object and SetConfig replaces it.
/// </summary>
internal sealed class ConfigHolder2 : ChildNode2 {
    private ScaledCoordinate config = new ScaledCoordinate();
    public ConfigHolder2() {
    }
    public ScaledCoordinate GetConfig() {
        return config;
    }
    public void SetConfig(ScaledCoordinate value) {
        config = value;
    }
}
