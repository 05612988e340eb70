/// <summary>
/// Forwards every call through the loader that ResourceLoader.AcquireLoader returns, naming each
/// target by a fixed string identifier. SetBridgeValue passes this instance, the name and the
/// value. The two static readers cast the returned object to decimal.
/// </summary>
internal sealed class ConversionBridge {
    internal ConversionBridge() {
    }

    internal void SetBridgeValue(string name, string value) {
        object[] args = new object[3];
        args[0] = this;
        args[1] = name;
        args[2] = value;
        ResourceLoader.AcquireLoader().Invoke(ResourceLoader.GetResourceStream(), "/[;Uf['d>b", args);
    }

    internal static decimal ReadDecimalA() {
        return (decimal)ResourceLoader.AcquireLoader().InvokeFunction(ResourceLoader.GetResourceStream(), "$*geB['d>a", null);
    }

    internal static decimal ReadDecimalB() {
        return (decimal)ResourceLoader.AcquireLoader().InvokeFunction(ResourceLoader.GetResourceStream(), ";R*O6['d>a", null);
    }
}
