/*
 * An abstract product description whose subclasses supply the version, platform and name. A static
 * slot holds one process-wide current instance. The two format methods build a display name and an
 * evaluation notice that ends with the current year from DateTime.Now.
 */
using System;

internal abstract class ProductInfo2
{
    /// <summary>
    /// Null until SetCurrent is called.
    /// </summary>
    private static ProductInfo2 current;

    public abstract string ProductVersion();

    public abstract string PlatformName();

    public abstract string ProductName();

    protected ProductInfo2()
    {
    }

    public static void SetCurrent(ProductInfo2 value)
    {
        ProductInfo2.current = value;
    }

    public static ProductInfo2 GetCurrent()
    {
        return ProductInfo2.current;
    }

    public string GetDisplayName()
    {
        return string.Format("{0} for {1}",
            this.ProductName(),
            this.PlatformName());
    }

    public string GetEvaluationNotice()
    {
        return string.Format(
            "Created with evaluation version of {0} © Example Software Corp 2001-{1}. All Rights Reserved.",
            this.ProductName(), DateTime.Now.Year);
    }
}
