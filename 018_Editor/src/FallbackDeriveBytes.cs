/// <summary>
/// Key derivation that prefers the framework's Rfc2898DeriveBytes and switches to
/// IterativeKeyDeriver when that class throws, either while being built or in GetBytes. The switch
/// is kept in a static flag shared by every instance, so one failure sends all later constructions
/// and calls straight to the fallback. Reset is not supported.
/// </summary>
internal sealed class FallbackDeriveBytes : System.Security.Cryptography.DeriveBytes {
    private static bool useFallback;
    private System.Security.Cryptography.DeriveBytes inner;
    private readonly byte[] password;
    private readonly byte[] salt;
    private readonly int iterations;

    public FallbackDeriveBytes(byte[] password, byte[] salt, int iterations) {
        this.password = password;
        this.salt = salt;
        this.iterations = iterations;
        if (!System.Threading.Volatile.Read(ref useFallback)) {
            try {
                inner = new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt, iterations);
            } catch (System.Exception) {
                // Volatile access lets other threads see the flag without a lock; nothing in this
                // class clears it again.
                System.Threading.Volatile.Write(ref useFallback, true);
            }
        }
        if (inner == null) {
            inner = new IterativeKeyDeriver(password, salt, iterations);
        }
    }

    static FallbackDeriveBytes() {
    }

    public override byte[] GetBytes(int count) {
        byte[] result = null;
        if (!System.Threading.Volatile.Read(ref useFallback)) {
            try {
                result = inner.GetBytes(count);
            } catch (System.Exception) {
                System.Threading.Volatile.Write(ref useFallback, true);
            }
        }
        if (result == null) {
            // With the flag set, each call builds a fresh deriver from the stored password, salt
            // and iterations before reading count bytes.
            inner = new IterativeKeyDeriver(password, salt, iterations);
            result = inner.GetBytes(count);
        }
        return result;
    }
    public override void Reset() {
        throw new System.NotSupportedException();
    }
}
