/*
 * Produces a pair of key buffers for an operand. Open treats the operand as a ByteSequenceHolder
 * and sizes two byte arrays from its key parameters. The parameters fill both arrays from the
 * holder's data and the supplied random source, and the arrays are returned as a
 * SecretEncryptor.CipherResult. The nested DerivedKeyPair keeps two byte arrays behind a dispose
 * pattern.
 */
using System;
using System.Diagnostics;

internal sealed partial class KeyMaterialProvider : IBufferOpener
{
    private RandomSource3 random;

    public KeyMaterialProvider(RandomSource3 random)
    {
        this.random = random;
    }

    public IDisposableBuffer Open(FlagOperand operand)
    {
        // The operand must really be a ByteSequenceHolder; any other type makes this cast throw
        // InvalidCastException.
        ByteSequenceHolder holder = (ByteSequenceHolder)(object)operand;
        KeyParameters parameters = holder.GetParameters().GetKeyParameters();
        byte[] first = new byte[parameters.GetFirstLength()];
        byte[] second = new byte[parameters.GetSecondLength()];
        parameters.Generate(first, second, holder.Data, random);
        return new SecretEncryptor.CipherResult(second, first);
    }

    public sealed partial class DerivedKeyPair : IDisposableBuffer, IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private volatile bool disposed;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] first;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] second;

        public DerivedKeyPair(byte[] first, byte[] second)
        {
            this.first = first;
            this.second = second;
        }

        /// <summary>
        /// Calls the Dispose(bool) overload with true and suppresses finalization, following the
        /// standard .NET dispose pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
