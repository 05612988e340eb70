/*
 * Block transform over a base cipher. The constructor accepts only a cipher whose Count() is 16
 * and refuses to build when the mode is disabled. SetMode stores the direction and the parameter
 * object and initialises the base cipher, and the block methods pass data through AesCore routines
 * driven by the parameters' radix and tweak. Radixes above 256 are handled as 16-bit symbols of
 * two bytes each, smaller radixes as single bytes. SetMode must run before either block method,
 * since both read fpeParameters.
 */
using System;

internal sealed class KeyedBlockTransform2 : BlockCipherBase4
{
    public KeyedBlockTransform2() : this(ConfigSource.CreateDefaultCipher())
    {
    }

    public KeyedBlockTransform2(BlockCipher2 cipher) : base(cipher)
    {
        if (cipher.Count() != 16)
        {
            throw new ArgumentException(StringTable.GetString(-301793911), StringTable.GetString(-301794044));
        }
        if (BlockCipherBase4.IsModeDisabled(CipherModes.LookupString13))
        {
            throw new InvalidOperationException(StringTable.GetString(-301793935));
        }
    }

    public override void SetMode(bool forEncryption, CipherParameters parameters)
    {
        this.forEncryption = forEncryption;
        this.fpeParameters = (AesCipherState)parameters;
        // The base cipher's direction is the inverse of UseInverseFunction's result and is chosen
        // independently of forEncryption; the key it receives comes from GetKey().Copy().
        this.baseCipher.Init(!this.fpeParameters.UseInverseFunction(), (CipherParameters)this.fpeParameters.GetKey().Copy());
        // The tweak must be exactly 7 bytes. The check runs after the fields and the base cipher
        // are set, so a rejected call still leaves them updated.
        if (this.fpeParameters.GetTweak().Length != 7)
        {
            throw new ArgumentException(StringTable.GetString(-301793946));
        }
    }

    protected override int EncryptBlock(byte[] input, int inOff, int length, byte[] output, int outOff)
    {
        byte[] result;
        // Above radix 256 a symbol does not fit in one byte, so the input is read as 16-bit
        // values: length must be even, and length 10, for example, gives 5 values.
        if (this.fpeParameters.GetRadix() > 256)
        {
            if ((length & 1) != 0)
            {
                throw new ArgumentException(StringTable.GetString(-301793991));
            }
            ushort[] values = ByteConverter2.Convert(input, inOff, length / 2);
            ushort[] processed = AesCore.DecryptUshortsAlternate(this.baseCipher, this.fpeParameters.GetRadix(), this.fpeParameters.GetTweak(), values, 0, values.Length);
            result = ByteConverter2.Convert(processed, 0, processed.Length);
        }
        else
        {
            result = AesCore.DecryptBytesAlternate(this.baseCipher, this.fpeParameters.GetRadix(), this.fpeParameters.GetTweak(), input, inOff, length);
        }
        // Exactly length bytes are copied to output starting at outOff, and length is returned, so
        // output needs that much room from outOff.
        Array.Copy(result, 0, output, outOff, length);
        return length;
    }

    /// <summary>
    /// Mirror of EncryptBlock that uses the ShortTweak AesCore routines, with the same even-length
    /// rule for radixes above 256 and the same copy of exactly length bytes.
    /// </summary>
    protected override int DecryptBlock(byte[] input, int inOff, int length, byte[] output, int outOff)
    {
        byte[] result;
        if (this.fpeParameters.GetRadix() > 256)
        {
            if ((length & 1) != 0)
            {
                throw new ArgumentException(StringTable.GetString(-301793991));
            }
            ushort[] values = ByteConverter2.Convert(input, inOff, length / 2);
            ushort[] processed = AesCore.DecryptUshortsShortTweak(this.baseCipher, this.fpeParameters.GetRadix(), this.fpeParameters.GetTweak(), values, 0, values.Length);
            result = ByteConverter2.Convert(processed, 0, processed.Length);
        }
        else
        {
            result = AesCore.DecryptBytesShortTweak(this.baseCipher, this.fpeParameters.GetRadix(), this.fpeParameters.GetTweak(), input, inOff, length);
        }
        Array.Copy(result, 0, output, outOff, length);
        return length;
    }
}
