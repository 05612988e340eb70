/// <summary>
/// Holds an enabled flag and a byz policy, each settable, and exposes a raw value as object.
/// </summary>
internal interface IPolicyHolder
{
    bool IsEnabled();

    void SetEnabled(bool p0);

    byz GetPolicy();

    void SetPolicy(byz p0);

    object GetRawValue();
}
