/*
 * Event receiver contract that takes a sender and an event-argument object.
 */
using System.Xml.XPath;

internal interface IEventSink
{
	void OnEvent(object sender, IEventArgs2 args);
}
