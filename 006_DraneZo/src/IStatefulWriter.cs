/// <summary>
/// COM-visible, disposable path writer whose paint and writer state can be read and replaced.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InteropTarget(InteropVersion.V3)]
internal interface IStatefulWriter : IPath, System.IDisposable
{
    IPaint GetPaint();
    void SetPaint(IPaint paint);
    IWriterState GetState();
    void SetState(IWriterState state);
}
