/*
 * Registers callbacks for loaded and closed events, each taking an object.
 */
using System;

internal interface ISubscribable
{
	void SubscribeLoaded(Action<object> windowLoaded);

	void SubscribeClosed(Action<object> windowClosed);
}
