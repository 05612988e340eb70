/*
 * Stores an enabled flag and sends messages and streams, together with itself, to members reached
 * through AssemblyHost. The flag is only stored and read in this class.
 */
using System.IO;
using System.Reflection;

internal sealed class TraceWriter
{
	private bool enabled;

	public bool GetEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public void WriteMessage(string message)
	{
		object[] args = new object[2] { this, message };
		// GetCallingAssembly gives the assembly that called WriteMessage, which is passed on as
		// context.
		object[] context = new object[1] { Assembly.GetCallingAssembly() };
		AssemblyHost.fzfh().acgo(AssemblyHost.fzff(), "T-,I.+<_p5", args, null, null, context);
	}

	public void WriteToStream(Stream stream)
	{
		object[] args = new object[2] { this, stream };
		AssemblyHost.fzfh().acmn(AssemblyHost.fzff(), "\"!Ap<+<_p:", args);
	}
}
