/// <summary>
/// Disposable display surface with an adjustable scale, integer size, a readiness check, bitmap
/// capture and a status query.
/// </summary>
internal interface IDisplaySurface : System.IDisposable {
    double GetScale();
    void SetScale(double scale);
    int GetWidth();
    int GetHeight();
    bool IsReady();
    System.Drawing.Bitmap Capture();
    IBufferOperations GetStatus();
}
