/*
 * The constructor and both Send overloads each pass their work to an object obtained from
 * ResourceLoader7. Each call hands over a fixed key and an argument array whose first element is
 * this instance. The constructor's call runs before any Send.
 */
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Service)]
internal sealed class Notifier
{
	public Notifier()
	{
		Initialize();
	}

	public void Send(string message)
	{
		// GetCallingAssembly is evaluated inside Send, so it identifies the assembly that called
		// Send.
		ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnka(ResourceLoader7.dzdk(), "ODelLCi+&S", new object[2] { this, message }, null, null, new object[1] { Assembly.GetCallingAssembly() });
	}

	public void Send(Stream stream)
	{
		ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "!H2^gCi+&R", new object[2] { this, stream });
	}

	private void Initialize()
	{
		ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "=)VhhCi+&S", new object[1] { this });
	}
}
