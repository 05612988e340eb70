/// <summary>
/// Disposable, COM-visible layer that holds float bounds and an angle, both of which can be set.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Provider(ProviderKind.Full)]
internal interface IRectangleBox : IColorLayer, ISessionHost, IResourceHandle, System.IDisposable
{
	System.Drawing.RectangleF GetBounds();

	void SetBounds(System.Drawing.RectangleF bounds);

	float GetAngle();

	void SetAngle(float angle);
}
