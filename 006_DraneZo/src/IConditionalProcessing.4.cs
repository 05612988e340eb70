/// <summary>
/// Exposes requiredFeatures, requiredExtensions and systemLanguage under those serialized names,
/// each only as a kvk getter.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[yov]
[Provider((ProviderKind)3)]
internal interface IConditionalProcessing
{
    [SerialName("requiredFeatures")]
    kvk RequiredFeatures { get; }
    [SerialName("requiredExtensions")]
    kvk RequiredExtensions { get; }
    [SerialName("systemLanguage")]
    kvk SystemLanguage { get; }
}
