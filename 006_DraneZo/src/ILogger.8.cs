/*
 * Logger built on oxg that records info as before-and-after yjp states, errors with their
 * exceptions, single characters with a message, plain messages and warnings, each tagged with its
 * sender.
 */
using System;

internal interface ILogger
    :oxg
{
    void LogInfo(object sender, yjp before, yjp after);

    void LogError(object sender, string message, Exception exception);

    void LogCharacter(object sender, char character, string message);

    void LogMessage(object sender, string message);

    void LogWarning(object sender, string message);
}
