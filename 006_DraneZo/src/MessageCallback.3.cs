/*
 * Callback that receives a single message string.
 */
#pragma warning disable 1591

internal delegate void MessageCallback(string message);
