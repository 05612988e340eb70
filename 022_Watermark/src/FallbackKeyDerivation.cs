using System;
using System.Security.Cryptography;

internal sealed class FallbackKeyDerivation : DeriveBytes
{
    /// <summary>
    /// Static and volatile, so it is shared by all instances and threads. Once any failure sets it
    /// to true, no shown code sets it back, and every later instance goes straight to
    /// ManagedPbkdf2.
    /// </summary>
    private static volatile bool useManaged = false;

    private DeriveBytes inner;

    private readonly byte[] password;

    private readonly byte[] salt;

    private readonly int iterations;

    public FallbackKeyDerivation(byte[] password, byte[] salt, int iterations)
    {
        this.password = password;
        this.salt = salt;
        this.iterations = iterations;
        // When Rfc2898DeriveBytes cannot be built, the flag is set and inner stays null, so the
        // check below supplies the managed version.
        if (!useManaged)
        {
            try
            {
                inner = new Rfc2898DeriveBytes(password, salt, iterations);
            }
            catch
            {
                useManaged = true;
            }
        }

        // Inner is null only when the flag was already set or the platform constructor threw.
        if (inner == null)
        {
            inner = new ManagedPbkdf2(password, salt, iterations);
        }
    }

    public override byte[] GetBytes(int count)
    {
        byte[] result = null;
        // If another instance set the flag after this one was built, the platform object is
        // skipped here and replaced below.
        if (!useManaged)
        {
            try
            {
                byte[] bytes = inner.GetBytes(count);
                result = bytes;
            }
            catch
            {
                useManaged = true;
            }
        }

        // Reached on failure or when the flag was already set. Inner is replaced by a new managed
        // instance unless it already is one, so the managed stream continues.
        if (result == null)
        {
            if (!(inner is ManagedPbkdf2))
            {
                inner = new ManagedPbkdf2(password, salt, iterations);
            }

            result = inner.GetBytes(count);
        }

        return result;
    }

    /// <summary>
    /// Rewinding is not supported on either path, so a new instance is needed to derive from the
    /// start again.
    /// </summary>
    public override void Reset()
    {
        throw new NotSupportedException();
    }
}
