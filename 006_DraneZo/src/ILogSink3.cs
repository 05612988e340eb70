/*
 * Logging contract: logging a message or an exception returns a DomEvent, and entries built from
 * text or from an object for a session and target return an IEventListener.
 */
using System;
using System.Xml.XPath;

internal interface ILogSink3

{

	public abstract DomEvent Log(string message);

	public abstract DomEvent LogException(Exception exception, bool handled);

	public abstract IEventListener CreateEntryFromText(DocumentSession2 session, EventTarget target, string text);

	public abstract IEventListener CreateEntryFromObject(DocumentSession2 session, EventTarget target, object value);
}
