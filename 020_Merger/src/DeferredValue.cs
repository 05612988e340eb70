/*
 * Holds a double behind a private constructor and forwards creation, validation and value setting
 * as argument arrays to calls on LicenseInvoker.bug(). The static constructor makes one such call
 * before any member of the type is used.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Aspose.Slides;
using GalnoRas.Merger.Exceptions;
using Aspose.Cells;

internal sealed class DeferredValue
{
    internal static DeferredValue PrimaryInstance;
    internal static DeferredValue SecondaryInstance;
    internal static DeferredValue TertiaryInstance;

    private static readonly Random random;
    private static readonly object syncRoot;

    private double value;

    private DeferredValue(double value)
    {
        SetValue(value);
    }

    static DeferredValue()
    {
        LicenseInvoker.bug().bvv(LicenseInvoker.bui(), "TqJ0TVkj3e", (object[])null);
    }

    /// <summary>
    /// Passes this instance as the only argument and casts the returned object to bool, so a result
    /// that is not a bool throws InvalidCastException.
    /// </summary>
    internal bool Validate()
    {
        object[] args =  new  object[1];
        args[0] = this;
        return  (bool)LicenseInvoker.bug().cwi(LicenseInvoker.bui(), "",  args);
    }

    /// <summary>
    /// Boxes the double into a one-element array; the returned object must be a DeferredValue or
    /// the cast throws.
    /// </summary>
    internal static DeferredValue Create(double value)
    {
        object[] args =  new  object[1];
        args[0] = value;
        return  (DeferredValue)LicenseInvoker.bug().cwi(LicenseInvoker.bui(), "",  args);
    }

    /// <summary>
    /// The argument order is the instance first, then the new value.
    /// </summary>
    private void SetValue(double value)
    {
        object[] args =  new  object[2];
        args[0] = this;
        args[1] = value;
        LicenseInvoker.bug().bvv(LicenseInvoker.bui(), "",  args);
    }
}
