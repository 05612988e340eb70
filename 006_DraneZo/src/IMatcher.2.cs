/// <summary>
/// Tests values against a zmk context and yields a narrower matcher for one value.
/// </summary>
internal interface IMatcher {
    bool Matches(zmk context, gsb<object> values);
    IMatcher Narrow(zmk context, object value);
}
