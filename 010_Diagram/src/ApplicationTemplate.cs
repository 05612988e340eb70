/// <summary>
/// Lists two application kinds, ConsoleApplication as zero and WinFormsApplication as one.
/// </summary>
internal enum ApplicationTemplate
{
	ConsoleApplication,
	WinFormsApplication
}
