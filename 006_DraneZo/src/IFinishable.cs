/// <summary>
/// Lets a caller signal that an object's work is finished.
/// </summary>
interface IFinishable
{
    void Finish();
}
