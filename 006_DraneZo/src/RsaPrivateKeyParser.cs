using System;
using System.Collections.Generic;

/// <summary>
/// Parses an ASN.1 encoded RSA private key container.
/// </summary>
internal sealed class RsaPrivateKeyParser
{
    private List<Asn1Node> _attributes = new List<Asn1Node>();
    private string _oid;
    private int _version;
    private byte[] _encryptedData;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="data">data to create the object from</param>
    public RsaPrivateKeyParser(byte[] data)
    {
        // Outer sequence: [0] version, [1] algorithm identifier whose first element is the OID,
        // [2] key octets, and optional [3] attributes.
        Asn1Node asn1FirstLayer = new Asn1Node(data);
        // Only the first content byte of the version integer is kept.
        this._version = asn1FirstLayer[0].ebfw()[0];
        Asn1Node signerInfo = asn1FirstLayer[1];
        this._oid = signerInfo[0].ebgj();
        Asn1Node encryptedDataAsn1 = asn1FirstLayer[2];
        this._encryptedData = encryptedDataAsn1.ebfw();
        // With three elements or fewer there are no attributes and the list stays empty.
        if (asn1FirstLayer.ebgd() <= 3)
        {
            return;
        }

        Asn1Node attributes = asn1FirstLayer[3];

        for (int i = 0; i < attributes.ebgd(); i++)
        {
            this._attributes.Add(attributes[i]);
        }
    }

    /// <summary>
    /// Returns the version
    /// </summary>
    public int GetVersion()
    {
        return this._version;
    }

    /// <summary>
    /// Returns the OID
    /// </summary>
    public string GetName()
    {
        return this._oid;
    }

    /// <summary>
    /// Returns the attributes
    /// </summary>
    public List<Asn1Node> GetItems()
    {
        return this._attributes;
    }

    /// <summary>
    /// Returns the key data
    /// </summary>
    public byte[] GetData()
    {
        return this._encryptedData;
    }

    /// <summary>
    /// Creates valid big-endian byte array by removing redundant byte if any
    /// </summary>
    /// <param name="arr">input byte array</param>
    /// <returns>result byte array</returns>
    private byte[] TrimLeadingZero(byte[] arr)
    {
        // Removes at most one leading zero byte, the one DER adds to keep a positive integer
        // positive. An empty array throws.
        int offset = arr[0] == 0 ? 1 : 0;
        byte[] normalised = new byte[arr.Length - offset];
        Array.Copy(arr, offset, normalised, 0, normalised.Length);
        return normalised;
    }

    /// <summary>
    /// Creates byte array of given size by appending leading zeroes, if any
    /// </summary>
    /// <param name="arr">input byte array</param>
    /// <param name="size">size</param>
    /// <returns>result byte array</returns>
    private byte[] PadToSize(byte[] arr, int size)
    {
        if (arr.Length == size)
        {
            return arr;
        }
        else if (arr.Length > size)
        {
            // A longer array loses only one leading zero, so it can still come back longer than
            // size.
            return this.TrimLeadingZero(arr);
        }

        // A shorter array is right-aligned behind zero bytes. For example, {1,2} with size 4
        // becomes {0,0,1,2}.
        byte[] newByte = new byte[size];
        Array.Copy(arr, 0, newByte, size - arr.Length, (size - (size - arr.Length)));
        return newByte;
    }

    /// <summary>
    /// Create RSA key from the key data
    /// </summary>
    /// <returns>result RSA object</returns>
    public System.Security.Cryptography.RSA ToRsa()
    {
        Asn1Node encData = new Asn1Node(this.GetData());

        // RSAPrivateKey needs nine elements: version, n, e, d, p, q, dP, dQ and qInv.
        if (encData.ebgd() < 9)
        {
            throw new Exception(StringTable5.Lookup(-844347286));
        }

        System.Security.Cryptography.RSAParameters rp = new System.Security.Cryptography.RSAParameters();
        rp.Modulus = this.TrimLeadingZero(encData[1].ebfw());
        // RSAParameters import expects D to match the modulus length and the CRT values to be half
        // of it. For example, a 256-byte modulus gives 128-byte halves.
        int size = rp.Modulus.Length;
        int halfModLength = size >> 1;
        rp.D = this.PadToSize(encData[3].ebfw(), size);
        rp.DP = this.PadToSize(encData[6].ebfw(), halfModLength);
        rp.DQ = this.PadToSize(encData[7].ebfw(), halfModLength);
        rp.Exponent = this.TrimLeadingZero(encData[2].ebfw());
        rp.InverseQ = this.PadToSize(encData[8].ebfw(), halfModLength);
        rp.P = this.PadToSize(encData[4].ebfw(), halfModLength);
        rp.Q = this.PadToSize(encData[5].ebfw(), halfModLength);
        System.Security.Cryptography.RSA rsa = System.Security.Cryptography.RSA.Create();
        rsa.ImportParameters(rp);
        return rsa;
    }
}
