/// <summary>
/// COM-visible interface that reports an application name and an application version as strings.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version1)]
internal interface IBrowserInfo {
	string GetAppName();
	string GetAppVersion();
}
