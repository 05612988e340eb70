// ReSharper disable AssignNullToNotNullAttribute
using System.Security.Cryptography;

/// <summary>
/// Derived generator.
/// </summary>
internal sealed class FallbackDeriveBytes : DeriveBytes
{
    /// <summary>
    /// This flag is shared by all instances. Once any Rfc2898DeriveBytes construction or GetBytes
    /// call throws, every later instance and call goes straight to Pbkdf2DeriveBytes.
    /// </summary>
    private static volatile bool useLatestVersion;
    private DeriveBytes derivedBytes;
    /// <summary>
    /// Key, salt and iterations are kept so that a Pbkdf2DeriveBytes can be rebuilt in GetBytes
    /// after a failure.
    /// </summary>
    private readonly byte[] keyBuffer;
    private readonly byte[] saltBuffer;
    private readonly int iterations;

    /// <summary>
    /// Initializes a new instance of the <see cref="FallbackDeriveBytes"/> class.
    /// </summary>
    public FallbackDeriveBytes(byte[] keyBuffer, byte[] saltBuffer, int iterations)
    {
        this.keyBuffer = keyBuffer;
        this.saltBuffer = saltBuffer;
        this.iterations = iterations;

        if (!useLatestVersion)
        {
            try
            {
                this.derivedBytes = new Rfc2898DeriveBytes(keyBuffer, saltBuffer, iterations);
            }
            catch
            {
                useLatestVersion = true;
            }
        }

        // Reached when the flag was already set or the Rfc2898DeriveBytes constructor threw.
        if (this.derivedBytes == null)
        {
            this.derivedBytes = new Pbkdf2DeriveBytes(keyBuffer, saltBuffer, iterations);
        }
    }

    /// <inheritdoc/>
    public override byte[] GetBytes(int cb)
    {
        byte[] value = null;
        if (!useLatestVersion)
        {
            try
            {
                value = this.derivedBytes.GetBytes(cb);
            }
            catch
            {
                useLatestVersion = true;
            }
        }

        if (value == null)
        {
            // A new generator is built here, so its bytes start at the beginning of its output and
            // do not continue from the replaced one. While the flag is set, this happens on every
            // call.
            this.derivedBytes = new Pbkdf2DeriveBytes(this.keyBuffer, this.saltBuffer, this.iterations);
            value = this.derivedBytes.GetBytes(cb);
        }

        return value;
    }

    /// <inheritdoc/>
    public override void Reset()
    {
        throw new System.NotSupportedException();
    }
}
