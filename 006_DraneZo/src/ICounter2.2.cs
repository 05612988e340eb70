/// <summary>
/// Exposes a single integer count through one getter.
/// </summary>
interface ICounter2
{

    int GetCount();
}
