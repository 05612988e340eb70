/// <summary>
/// Lets one party request cancellation with Cancel and another poll for it with IsCancelled.
/// </summary>
internal interface ICancelable
{
    bool IsCancelled();

    void Cancel();
}
