/*
 * Callback that receives an exception and returns a boolean decision.
 */
using System;

internal delegate bool ErrorHandler(Exception p0);
