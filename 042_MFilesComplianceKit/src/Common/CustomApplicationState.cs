namespace MFiles.ComplianceKit.Common
{
	/// <summary>
	/// The state of a custom application.
	/// </summary>
	public enum CustomApplicationState
	{
		/// <summary>
		/// The app has not been installed.
		/// </summary>
		NotInstalled = 0,
		/// <summary>
		/// The app has been installed but is not enabled.
		/// </summary>
		Installed = 1,
		/// <summary>
		/// The app has been installed but is disabled.
		/// </summary>
		Disabled = 2,
		/// <summary>
		/// The app is active / enabled.
		/// </summary>
		Enabled = 3,
	}
}
