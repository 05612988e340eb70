/*
 * Delegate signature for progress callbacks that take a sender and ProgressArgs.
 */
using System.Runtime.ExceptionServices;

internal delegate void ProgressHandler(object sender, ProgressArgs e);
