/// <summary>
/// Script-visible Console object whose log member receives all its arguments as one object array.
/// </summary>
[Export]
[DomName("Console")]
internal interface IConsoleLogger
{
	[DomName("log")]
	void Log(object[] args);
}
