using System;

#pragma warning disable
internal abstract class ProductInfo
{
    private static ProductInfo current;

    public abstract string ProductName();

    public abstract string Version();

    public abstract string ProductCode();

    protected ProductInfo()
    {
    }

    public static void SetCurrent(ProductInfo value)
    {
        current = value;
    }

    public static ProductInfo GetCurrent()
    {
        return current;
    }

    public string GetCopyrightText()
    {
        return string.Format(ResourceStrings.GetString(-1934667630), ProductCode(), Version());
    }

    public string GetYearText()
    {
        return string.Format(ResourceStrings.GetString(-1934667648), ProductCode(), DateTime.Now.Year);
    }
}
