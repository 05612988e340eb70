/*
 * Delegate signature that inspects an exception and answers true or false about it.
 */
using System;

internal delegate bool ExceptionFilter(System.Exception exception);
