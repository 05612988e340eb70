/// <summary>
/// Disposable reader returning an fre for each ReadRecord call, with int position and length and
/// float X and Y scales.
/// </summary>
internal interface IStreamReader : System.IDisposable
{
    fre ReadRecord();

    int GetPosition();

    int GetLength();

    float GetScaleX();

    float GetScaleY();
}
