/// <summary>
/// Reports and sets licensing state. IsLicensed is true only when ProductLicense.LoadFallbackResult
/// returns LicenseResult.Licensed. Both SetLicense overloads pack this instance, the license path
/// or stream, and the values array into an argument list and pass it with a resource stream to the
/// loader's Invoke. RunCount casts the InvokeWithResult result to int.
/// </summary>
internal sealed class LicenseGuard
{
	public bool IsLicensed()
	{
		return ProductLicense.LoadFallbackResult() == LicenseResult.Licensed;
	}
	public void SetLicense(string licensePath, string[] values)
	{
		object[] arguments = new object[] { this, licensePath, values };
		object[] context = new object[] { System.Reflection.Assembly.GetCallingAssembly() };
		ResourceLoader.AcquireLoader().Invoke(ResourceLoader.GetResourceStream(), "%^E=G['d>=", arguments, null, null, context);
	}
	public void SetLicense(System.IO.Stream licenseStream, string[] values)
	{
		object[] arguments = new object[] { this, licenseStream, values };
		ResourceLoader.AcquireLoader().Invoke(ResourceLoader.GetResourceStream(), "", arguments);
	}
	public static int RunCount()
	{
		return (int)ResourceLoader.AcquireLoader().InvokeWithResult(ResourceLoader.GetResourceStream(), "K!;Pe['d?8", null);
	}
}
