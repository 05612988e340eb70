/*
 * Reads a priority from the operation's context, which must be a NamedPriority, and passes it into
 * the operation's state.
 */
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO.Compression;
using System.Runtime.CompilerServices;

internal sealed class ResultForwarder : GuardedOperation
{
	protected override void Execute()
	{
		NamedPriority priority = this.GetContext() as NamedPriority;
		this.GetState().bcra(priority.GetPriority());
	}
}
