using System;

internal sealed class ConnectionSettings : FileSystemSecurity
{
    public ConnectionSettings()
        : base()
    {
        // Defaults to 90, which already lies inside the 1–100 range that Validate requires.
        this.Percent = Convert.ToByte(90);
    }

    #region Public properties

    public string Name
    {
        get;
        set;
    }

    public string Key
    {
        get;
        set;
    }

    /// <summary>
    /// Gets or sets a percentage value, which should be between 1-100.
    /// </summary>
    public byte Percent
    {
        get;
        set;
    }

    public string Label
    {
        get;
        set;
    }

    #endregion

    /// <summary>
    /// Ensures that no data is missing.
    /// </summary>
    internal override bool Validate()
    {
        // Checks run action, name, then percent; the first failure throws, so Validate never
        // returns false.
        if (string.IsNullOrEmpty(this.GetAction()))
        {
            throw new ArgumentException(StringResolver.DecodeString(-573977787));
        }

        // Ensure that the name has been provided.
        if (string.IsNullOrEmpty(this.Name))
        {
            throw new ArgumentException(StringResolver.DecodeString(-573976911));
        }

        // The percentage should always be between 1 and 100.
        if (this.Percent <= 0 || this.Percent > 100)
        {
            // Percent is a byte, so only 0 and 101–255 reach here.
            throw new ArgumentException(StringResolver.DecodeString(-573978469));
        }

        return true;
    }
}
