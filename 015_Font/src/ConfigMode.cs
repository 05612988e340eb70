/*
 * Wraps a Category value in four shared static instances, each set to one category when created,
 * and turns the current category into a message through StringDecoder. SetMode is public, so a
 * change made to one of these shared instances is seen by every caller that uses it.
 */
using System;

internal sealed class ConfigMode
{
    private Category mode;

    private ConfigMode(Category value)
    {
        this.SetMode(value);
    }

    public static ConfigMode Default = new ConfigMode(Category.Default);

    public static ConfigMode Alternate = new ConfigMode(Category.Alternate);

    public static ConfigMode Secondary = new ConfigMode(Category.Secondary);

    public static ConfigMode Fallback = new ConfigMode(Category.Fallback);

    public Category GetMode()
    {
        return this.mode;
    }

    public void SetMode(Category value)
    {
        this.mode = value;
    }

    /// <summary>
    /// Alternate and Secondary use the same message id. Any value outside the four cases throws
    /// NotSupportedException.
    /// </summary>
    public string Describe()
    {
        switch (this.GetMode())
        {
            case Category.Default:
                return DescribeDefault();
            case Category.Alternate:
                return StringDecoder.GetString(1905218325);
            case Category.Secondary:
                return StringDecoder.GetString(1905218325);
            case Category.Fallback:
                return StringDecoder.GetString(1905218372);

            default:
                throw new NotSupportedException(StringDecoder.GetString(1905218416));
        }
    }

    private static string DescribeDefault()
    {
        return StringDecoder.GetString(1905218451);
    }
}
