/// <summary>
/// Exposes a read-only zlz Elements property and is marked COM-visible.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Provider(ProviderKind.Host)]
internal interface IElementHost
{
    zlz Elements
    {
        get;
    }
}
