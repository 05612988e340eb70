/// <summary>
/// Holds one mutable double, which is zero until SetValue replaces it.
/// </summary>
internal sealed class ValueBox {
    private double value;
    public double GetValue() {
        return value;
    }
    public void SetValue(double value) {
        this.value = value;
    }
}
