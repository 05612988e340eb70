/*
 * Event listener for a parser that is notified of state transitions, failures with their
 * exception, characters with their context, labels and text. Every callback receives the sender.
 */
using System;

internal interface ITraceListener : IEventBase
{
    void OnTransition(object sender, ParserState from, ParserState to);
    void OnFailure(object sender, string message, Exception exception);
    void OnCharacter(object sender, char value, string context);
    void OnLabel(object sender, string label);
    void OnText(object sender, string text);
}
