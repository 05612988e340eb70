/*
 * Holds a double, but every member forwards to hww or bgg on the object from
 * ResourceProvider.GetCache(). Each call passes the resource stream, a fixed key string and the
 * arguments as an object array. The static constructor makes one bgg call with null arguments
 * before any instance is used.
 */
#nullable disable
using System;

internal sealed class ScaledNumber
{
    private static readonly Random random;
    private static readonly object syncRoot;
    private double value;
    internal static readonly ScaledNumber Small;
    internal static readonly ScaledNumber Medium;
    internal static readonly ScaledNumber Large;
    internal static readonly ScaledNumber Maximum;

    private ScaledNumber(double value) => this.Initialize(value);

    /// <summary>
    /// The result is cast to ScaledNumber, so any other return type throws InvalidCastException.
    /// </summary>
    internal static ScaledNumber Create(double value) => (ScaledNumber) ResourceProvider.GetCache().hww(ResourceProvider.GetResourceStream(), "UnjocU%G,T", new object[1]
    {
      (object) value
    });

    internal bool IsValid() => (bool) ResourceProvider.GetCache().hww(ResourceProvider.GetResourceStream(), "UnjocU%P1X", new object[1]{ (object) this });

    private void Initialize(double value)
    {
        ResourceProvider.GetCache().bgg(ResourceProvider.GetResourceStream(), "UnjocU%+lr", new object[2]{ (object) this, (object) value });
    }

    static ScaledNumber() => ResourceProvider.GetCache().bgg(ResourceProvider.GetResourceStream(), "UnjocU%4sC", (object[]) null);
}
