/// <summary>
/// COM-visible, disposable session scope that holds a settable IMatrix2 primary resource and a
/// settable WrapMode secondary resource.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal interface IResourceHolder : ISessionScope, System.IDisposable
{
    IMatrix2 GetPrimaryResource();
    void SetPrimaryResource(IMatrix2 p0 );
    WrapMode GetSecondaryResource();
    void SetSecondaryResource(WrapMode p0 );
}
