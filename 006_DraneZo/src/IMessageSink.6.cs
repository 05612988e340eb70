/*
 * Receives a text message together with the object that owns it.
 */
using System.Drawing.Printing;
using System.Security.Permissions;
using System.Windows.Forms;

internal interface IMessageSink
{
	void Report(object owner, string message);
}
