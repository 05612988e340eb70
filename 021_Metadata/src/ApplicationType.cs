/// <summary>
/// Kinds of application: console is 0 and Windows Forms is 1.
/// </summary>
internal enum ApplicationType
{
	ConsoleApplication = 0,
	WinFormsApplication = 1
}
