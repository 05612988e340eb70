/*
 * Exception with a form that takes no arguments and one that passes its message on to
 * System.Exception.
 */
using System;
using ZenbeMex;
using ZenbeMex.Tables;
using GalnoRas.Comparison.Common.Exceptions;
internal class ComparisonSetupException : System.Exception
{
    public ComparisonSetupException()
    {
    }
    public ComparisonSetupException(string message) : base(message)
    {
    }
}
