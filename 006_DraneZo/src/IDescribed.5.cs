/// <summary>
/// Exposes a descriptor, a text description and a hidden flag.
/// </summary>
internal interface IDescribed
{
    jqw GetDescriptor();

    string GetDescription();

    bool IsHidden();
}
