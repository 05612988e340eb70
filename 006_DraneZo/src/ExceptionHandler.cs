/*
 * Delegate that receives an Exception and answers with a bool chosen by the handler.
 */
using System;

internal delegate bool ExceptionHandler(Exception exception);
