/*
 * Delegate that takes an Exception and returns a bool decision about it.
 */
using System;

internal delegate bool ExceptionFilter(Exception error);
