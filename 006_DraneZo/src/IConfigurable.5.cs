/*
 * COM-visible contract to get or replace a configuration bag and to read the event sink.
 */
using System.Security.Permissions;
using System.Runtime.Serialization.Formatters;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersionAttribute(ComVersion.Version3)]
internal interface IConfigurable
{
	IConfigBag GetConfig();
	void SetConfig(IConfigBag value);
	IEventSink4 GetSink();
}
