/*
 * Script-visible object that writes itself to a TextWriter.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true)]
[Config(ElementFlags.Html)]
internal interface IWritable
{
	void WriteTo(TextWriter writer);
}
