/*
 * COM-visible access to a settable style set and to an event source.
 */
using System.Runtime.InteropServices;

[ComPolicy(CompatibilityMode.Full)]
[ComVisible(true)]
internal interface IEventRegistry
{
	StyleSet2 GetStyles();

	void SetStyles(StyleSet2 styles);

	IEventSource3 GetEventSource();
}
