/// <summary>
/// Callback taking a descriptor and a state object and returning a NumericBase.
/// </summary>
internal delegate NumericBase ResultCallback(Descriptor descriptor, object state);
