/// <summary>
/// Exposes three getters, returning wio, abgl and kbv respectively.
/// </summary>
interface IContextProvider
{
    wio GetContext();
    abgl GetOptions();
    kbv GetSettings();
}
