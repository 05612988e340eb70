/*
 * Scriptable console object exposing log, warn and error methods, each taking an object array.
 */
namespace DraneZo
{
	[Scriptable]
	[DomName("Console")]
	internal interface IConsole
	{
		[DomName("log")]
		void Log(object[] p0);
		
		[DomName("warn")]
		void Warn(object[] p0);
		
		[DomName("error")]
		void Error(object[] p0);
    }
}
