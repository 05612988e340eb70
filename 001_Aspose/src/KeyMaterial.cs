/*
 * Holds a key whose length must equal the end offset of the given TableArea. The constructor, and
 * FromEncoding through it, throw on null arguments or a length mismatch. Assign always throws
 * NotSupportedException.
 */
using System;
using System.Security.Cryptography;
using Aspose.Cells;

internal sealed class KeyMaterial : ContentBlock
{
    private readonly byte[] keyBytes;

	[Obsolete("Use 'FromEncoding' instead")]
	public KeyMaterial(TableArea keysize,byte[] key) : base(false, keysize)
	{
		if(keysize == null)
		{
			throw new ArgumentNullException("keysize");
		}
		if(key == null)
		{
			throw new ArgumentNullException("key");
		}			
		if(key.Length != keysize.GetEndOffset())
		{
			throw new ArgumentException("RC2 key size does not match specified encoding keysize.","key");
		}
		// Cloning means later changes to the caller's array never reach the stored key. ToBytes
		// clones again on the way out, for the same reason.
		this.keyBytes = (byte[])key.Clone();
	}

	public static KeyMaterial FromEncoding(TableArea keysize,byte[] key) 
	{			
		return new KeyMaterial(keysize,key); 
	}

	public override byte[] ToBytes()
	{
		return (byte[])this.keyBytes.Clone();
	}

    public byte[] ToBytes2()
    {            
        return ToBytes();
    }

    /// <summary>
	/// This method is not supported.
	/// </summary>
	/// <param name="value">ignored</param>
	public void Assign(byte[] value) 
	{
		throw new NotSupportedException();          
	}
}
