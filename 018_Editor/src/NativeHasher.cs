/*
 * Transforms fixed-size blocks through the Windows NCrypt API with a key built from a
 * SelectorScope's primary and secondary values. The constructor sizes the blocks from the primary
 * bit length, opens a storage provider, packs a header and both values into a blob and imports it.
 * ProcessBlock left-pads each input into a reused buffer, runs NCryptEncrypt and copies the tail
 * of the result. TryCreate returns null instead of throwing and stops trying after any failure.
 * Dispose releases both handles.
 */
using System;

internal sealed class NativeHasher : IBlockTransform, IDisposable
{
  protected NCryptInterop.SafeProviderHandle AlgorithmHandle;
  protected NCryptInterop.SafeKeyHandle HashHandle;
  protected int HashLength;
  private int inputBlockSize;
  private int outputSize;
  private byte[] bInput;
  private byte[] bOutput;
  private bool isDeferredInitialization;

  protected NativeHasher(bool forEncryption, SelectorScope parameters)
  {
    if (parameters == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069082281));
    int cbBlock = parameters.GetPrimary().GetBitLength();
    // For a 1024-bit primary, HashLength is 128 bytes. Encryption gives input 127 and output 128,
    // and the reverse direction gives input 128 and output 127.
    this.HashLength = GetBlockBytesCount(cbBlock);
    this.SetInputBlockSize(CalculateInputBlockSize(cbBlock, forEncryption));
    this.SetOutputSize(CalculateOutputSize(cbBlock, forEncryption));
    NCryptInterop.ThrowIfError(NCryptInterop.NCryptOpenStorageProvider(out this.AlgorithmHandle, StringResolver.Resolve(-1069084575), 0U));
    string blobType;
    byte[] bytes = this.GetHashParameters(parameters, out blobType);
    // The key is imported with no parent key, using the blob and blob type from GetHashParameters.
    NCryptInterop.ThrowIfError(NCryptInterop.NCryptImportKey(this.AlgorithmHandle, IntPtr.Zero, blobType, IntPtr.Zero, out this.HashHandle, bytes, bytes.Length, 64U));
  }

  private static bool isAvailable = true;

  public static NativeHasher TryCreate(bool forEncryption, SelectorScope parameters)
  {
    // The static flag only ever goes from true to false, so once a platform check or construction
    // fails, every later call returns null at once.
    if (!NativeHasher.isAvailable)
      return (NativeHasher) null;
    if (!WindowsVersionCheck.IsSupported())
    {
      isAvailable = false;
      return (NativeHasher) null;
    }
    NativeHasher hasher = (NativeHasher) null;
    try
    {
      hasher = new NativeHasher(forEncryption, parameters);
    }
    catch
    {
      if (hasher != null)
        hasher.Dispose();
      isAvailable = false;
      return (NativeHasher) null;
    }
    return hasher;
  }

  public int InputBlockSize()
  {
    return this.inputBlockSize;
  }

  private void SetInputBlockSize(int value)
  {
    this.inputBlockSize = value;
  }

  public int OutputSize()
  {
    return this.outputSize;
  }

  private void SetOutputSize(int value)
  {
    this.outputSize = value;
  }

  /// <summary>
  /// (x + 7) / 8 rounds bits up to whole bytes, while (x - 1) / 8 is one byte less whenever x is a
  /// multiple of 8.
  /// </summary>
  private static int CalculateInputBlockSize(int cbBlock, bool forEncryption)
  {
    if (!forEncryption)
      return (cbBlock + 7) / 8;
    return (cbBlock - 1) / 8;
  }

  private static int CalculateOutputSize(int cbBlock, bool forEncryption)
  {
    if (!forEncryption)
      return (cbBlock - 1) / 8;
    return (cbBlock + 7) / 8;
  }

  private static int GetBlockBytesCount(int cbBlock)
  {
    return (cbBlock + 7) / 8;
  }

  private void InitializeHash()
  {
    // Both buffers are allocated once, on the first ProcessBlock call, and then reused for every
    // block.
    if (this.isDeferredInitialization)
      return;
    this.bInput = new byte[this.HashLength];
    this.bOutput = new byte[this.HashLength];
    this.isDeferredInitialization = true;
  }

  public int ProcessBlock(byte[] input, int ibStart, int length, byte[] output, int outOffset)
  {
    InitializeHash();
    byte[] numArray = this.bInput;
    // Short input is right-aligned with leading zeros. With HashLength 128 and length 100, bytes 0
    // to 27 are cleared and the data is copied from offset 28.
    int padding = numArray.Length - length;
    if (padding > 0)
      Array.Clear((Array) numArray, 0, padding);
    Buffer.BlockCopy((Array) input, ibStart, (Array) numArray, padding, length);
    int cbFinish;
    NCryptInterop.ThrowIfError(NCryptInterop.NCryptEncrypt(this.HashHandle, numArray, numArray.Length, IntPtr.Zero, this.bOutput, this.HashLength, out cbFinish, 1));
    int size = this.OutputSize();
    // Only the last OutputSize bytes of the result are copied, so a 128-byte result with output
    // size 127 drops its first byte.
    int cbResult = cbFinish - size;
    Buffer.BlockCopy((Array) this.bOutput, cbResult, (Array) output, outOffset, size);
    return size;
  }

  protected byte[] GetHashParameters(SelectorScope parameters, out string blobType)
  {
    blobType = StringResolver.Resolve(-1069084653);
    return BuildBlob(parameters);
  }

  protected static byte[] BuildBlob(SelectorScope parameters)
  {
    int num = System.Runtime.InteropServices.Marshal.SizeOf(typeof (NCryptInterop.KeyBlobHeader));
    // The blob is laid out as header, then secondary bytes, then primary bytes. The header records
    // the primary bit length and both byte lengths.
    byte[] destination = new byte[num + parameters.GetSecondary().GetByteLength() + parameters.GetPrimary().GetByteLength()];
    WriteStructure(new NCryptInterop.KeyBlobHeader()
    {
      Version = 826364754U,
      KeyLength = parameters.GetPrimary().GetBitLength(),
      Flags = parameters.GetSecondary().GetByteLength(),
      Algorithm = parameters.GetPrimary().GetByteLength()
    }, destination, 0);
    int offset = num;
    offset += parameters.GetSecondary().WriteBytes(destination, offset);
    offset += parameters.GetPrimary().WriteBytes(destination, offset);
    return destination;
  }

  protected static void WriteStructure(NCryptInterop.KeyBlobHeader sd, byte[] dest, int offset)
  {
    int num = System.Runtime.InteropServices.Marshal.SizeOf((object) sd);
    // Throws when the header would not fit at the offset.
    if (offset + num > dest.Length)
      throw new ArgumentException(StringResolver.Resolve(-1069084633));
    // Doing the unmanaged allocation, copy and free inside a finally block keeps a thread abort
    // from landing between them.
    try
    {
    }
    finally
    {
      IntPtr hglobal = System.Runtime.InteropServices.Marshal.AllocHGlobal(num);
      System.Runtime.InteropServices.Marshal.StructureToPtr((object) sd, hglobal, false);
      System.Runtime.InteropServices.Marshal.Copy(hglobal, dest, offset, num);
      System.Runtime.InteropServices.Marshal.DestroyStructure(hglobal, typeof (NCryptInterop.KeyBlobHeader));
      System.Runtime.InteropServices.Marshal.FreeHGlobal(hglobal);
    }
  }

  public void Dispose()
  {
    // Each handle is disposed once and then set to null, so repeated Dispose calls do nothing.
    if (this.AlgorithmHandle != null)
    {
      this.AlgorithmHandle.Dispose();
      this.AlgorithmHandle = (NCryptInterop.SafeProviderHandle) null;
    }
    if (this.HashHandle == null)
      return;
    this.HashHandle.Dispose();
    this.HashHandle = (NCryptInterop.SafeKeyHandle) null;
  }
}
