/*
 * Registers a handler for a page-collection event named by a string.
 */
using System;

#nullable disable
internal interface IEventSubscriber
{
  void Subscribe(string p0, Action<IPageCollection.PageEvent> p1);
}
