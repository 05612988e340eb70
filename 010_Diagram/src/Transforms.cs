/*
 * Wraps a key imported into a Windows CNG storage provider and applies its encrypt operation to
 * one fixed-size block at a time. Create is the entry point: it returns null once the availability
 * check or construction has failed, and stops trying for the rest of the process. The constructor
 * derives byte sizes from the key's bit length, opens the provider and imports a blob built from
 * the key's two parts. ProcessBlock left-pads the input to the block length, encrypts it and
 * returns the trailing bytes of the output.
 */
using System;
#nullable disable
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

internal sealed class Transforms : IBlockTransform, IDisposable
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  protected NativeCrypto.SafeProviderHandle KeyHandle;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  protected NativeCrypto.SafeKeyHandle CipherHandle;
  /// <summary>
  /// Key length in bytes, rounded up from the bit length. It is also the size of both scratch
  /// buffers and of the encrypt output buffer.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  protected int BlockLength;
  /// <summary>
  /// Input size in bytes, returned by the parameterless ProcessBlock.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private int _HashSizeValue;
  /// <summary>
  /// Output size in bytes, which is the number of bytes ProcessBlock copies to the caller.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private int _BlockSizeValue;
  /// <summary>
  /// Scratch buffers allocated once by EnsureBuffers and reused by every ProcessBlock call on this
  /// instance.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private byte[] _Temp;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private byte[] _Temp2;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private bool _TempInitialized;

  /// <summary>
  /// If opening the provider or importing the key fails, the handles already obtained are released
  /// before the exception propagates.
  /// </summary>
  protected Transforms(bool fRgbMechanism, FlaggedPair key)
  {
    if (key == null)
      throw new ArgumentNullException(StringTable.GetString2(-231416012));
    int bitStrengthChecking = key.GetFirst().mnl();
    this.BlockLength = Transforms.ComputeKeyLength(bitStrengthChecking);
    this.SetInputSize(Transforms.ComputeInputSize(bitStrengthChecking, fRgbMechanism));
    this.SetBlockSize(Transforms.ComputeOutputSize(bitStrengthChecking, fRgbMechanism));
    NativeCrypto.ThrowOnError(NativeCrypto.NCryptOpenStorageProvider(out this.KeyHandle, StringTable.GetString2(-231417659), 0U));
    try
    {
      string pszBlobType;
      byte[] bufferedStrategy = this.GetKeyMaterial(key, out pszBlobType);
      NativeCrypto.ThrowOnError(NativeCrypto.NCryptImportKey(this.KeyHandle, IntPtr.Zero, pszBlobType, IntPtr.Zero, out this.CipherHandle, bufferedStrategy, bufferedStrategy.Length, 64U));
    }
    catch
    {
      this.Dispose();
      throw;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private static bool s_available = true;

  public static Transforms Create(bool fRgbMechanism, FlaggedPair key)
  {
    if (!Transforms.s_available)
      return (Transforms) null;
    if (!cdz.vgp())
    {
      Transforms.s_available = false;
      return (Transforms) null;
    }
    Transforms bCryptSymmetricAlgorithm = (Transforms) null;
    try
    {
      // Any exception from the constructor is caught here and turned into a null result.
      bCryptSymmetricAlgorithm = new Transforms(fRgbMechanism, key);
    }
    catch
    {
      if (bCryptSymmetricAlgorithm != null)
        bCryptSymmetricAlgorithm.Dispose();
      Transforms.s_available = false;
      return (Transforms) null;
    }
    return bCryptSymmetricAlgorithm;
  }

  /// <summary>
  /// Returns the input size in bytes, not the output size.
  /// </summary>
  public int ProcessBlock()
  {
    return this._HashSizeValue;
  }

  private void SetInputSize(int value)
  {
    this._HashSizeValue = value;
  }

  public int GetBlockSize()
  {
    return this._BlockSizeValue;
  }

  private void SetBlockSize(int value)
  {
    this._BlockSizeValue = value;
  }

  /// <summary>
  /// The two size helpers swap their formulas depending on fRgbMechanism. For a 1024-bit key,
  /// (1024+7)/8 = 128 and (1024-1)/8 = 127. So with the flag set, input is 127 and output 128;
  /// without it, input is 128 and output 127.
  /// </summary>
  private static int ComputeInputSize(int bitLength, bool fRgbMechanism)
  {
    if (!fRgbMechanism)
      return (bitLength + 7) / 8;
    return (bitLength - 1) / 8;
  }

  private static int ComputeOutputSize(int bitLength, bool fRgbMechanism)
  {
    if (!fRgbMechanism)
      return (bitLength - 1) / 8;
    return (bitLength + 7) / 8;
  }

  /// <summary>
  /// Rounds up; for example, 1025 bits gives 129 bytes.
  /// </summary>
  private static int ComputeKeyLength(int bitStrengthChecking)
  {
    return (bitStrengthChecking + 7) / 8;
  }

  private void EnsureBuffers()
  {
    if (this._TempInitialized)
      return;
    this._Temp = new byte[this.BlockLength];
    this._Temp2 = new byte[this.BlockLength];
    this._TempInitialized = true;
  }

  /// <summary>
  /// cb must not exceed BlockLength, otherwise the negative pad makes BlockCopy throw. Example:
  /// with BlockLength 128 and cb 100, the first 28 bytes are cleared and the data goes into bytes
  /// 28 to 127.
  /// </summary>
  public int ProcessBlock(byte[] rgb, int ib, int cb, byte[] rgbOut, int ibOut, RandomNumberGenerator random)
  {
    this.EnsureBuffers();
    byte[] dest = this._Temp;
    int length = dest.Length - cb;
    // Clearing is needed because _Temp still holds bytes from the previous call.
    if (length > 0)
      Array.Clear((Array) dest, 0, length);
    Buffer.BlockCopy((Array) rgb, ib, (Array) dest, length, cb);
    int num1;
    NativeCrypto.ThrowOnError(NativeCrypto.NCryptEncrypt(this.CipherHandle, dest, dest.Length, IntPtr.Zero, this._Temp2, this.BlockLength, out num1, 1));
    int bitStrengthChecking = this.GetBlockSize();
    // Only the last GetBlockSize() bytes of the encrypted result are returned. With 128 bytes
    // produced and an output size of 127, the first byte is skipped.
    int num2 = num1 - bitStrengthChecking;
    Buffer.BlockCopy((Array) this._Temp2, num2, (Array) rgbOut, ibOut, bitStrengthChecking);
    return bitStrengthChecking;
  }

  /// <summary>
  /// Pairs the blob built by BuildHeader with a blob type name from the string table for
  /// NCryptImportKey.
  /// </summary>
  protected byte[] GetKeyMaterial(FlaggedPair key, out string pszBlobType)
  {
    pszBlobType = StringTable.GetString2(-231417669);
    return Transforms.BuildHeader(key);
  }

  /// <summary>
  /// Lays out a header, then the second part's bytes, then the first part's bytes. The header holds
  /// a fixed constant in Size, the first part's bit length in Flags and the two byte lengths. Each
  /// mnk call's return value is added to the write index.
  /// </summary>
  protected static byte[] BuildHeader(FlaggedPair key)
  {
    int num = Marshal.SizeOf(typeof (NativeCrypto.KeyBlobHeader));
    byte[] numArray = new byte[num + key.GetSecond().mno() + key.GetFirst().mno()];
    Transforms.WriteHeader(new NativeCrypto.KeyBlobHeader()
    {
      Size = 826364754U,
      Flags = key.GetFirst().mnl(),
      Length = key.GetSecond().mno(),
      Offset = key.GetFirst().mno()
    }, numArray, 0);
    int destinationIndex = num;
    destinationIndex += key.GetSecond().mnk(numArray, destinationIndex);
    destinationIndex += key.GetFirst().mnk(numArray, destinationIndex);
    return numArray;
  }

  /// <summary>
  /// Checks that the header fits at index, then copies its marshalled bytes into the array. The
  /// unmanaged buffer is allocated, filled, copied and freed within one finally block.
  /// </summary>
  protected static void WriteHeader(NativeCrypto.KeyBlobHeader value, byte[] array, int index)
  {
    int length = Marshal.SizeOf((object) value);
    if (index + length > array.Length)
      throw new ArgumentException(StringTable.GetString2(-231417721));
    try
    {
    }
    finally
    {
      IntPtr num = Marshal.AllocHGlobal(length);
      Marshal.StructureToPtr((object) value, num, false);
      Marshal.Copy(num, array, index, length);
      Marshal.DestroyStructure(num, typeof (NativeCrypto.KeyBlobHeader));
      Marshal.FreeHGlobal(num);
    }
  }

  /// <summary>
  /// Each handle is released and set to null, so a second call, such as one from both the
  /// constructor's failure path and Create, has no further effect.
  /// </summary>
  public void Dispose()
  {
    if (this.KeyHandle != null)
    {
      this.KeyHandle.Dispose();
      this.KeyHandle = (NativeCrypto.SafeProviderHandle) null;
    }
    if (this.CipherHandle == null)
      return;
    this.CipherHandle.Dispose();
    this.CipherHandle = (NativeCrypto.SafeKeyHandle) null;
  }
}
