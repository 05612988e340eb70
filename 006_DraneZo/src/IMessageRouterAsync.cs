/*
 * Adds to IMessageRouter a Route overload that takes any object as the message.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IMessageRouterAsync : IMessageRouter
{
  NumericBase Route(object message);
}
