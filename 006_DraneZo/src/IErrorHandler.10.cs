/*
 * Try-pattern hook that gives a handler the chance to turn an exception raised during evaluation
 * into an EvalException through the out parameter.
 */
using System;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

internal interface IErrorHandler
{
    bool TryHandle(EvaluationContext2 context, Exception exception, out EvalException error);
}
