/*
 * Carries the fields of a timestamp request, such as policy, time, nonce, serial number, hash
 * algorithm, flags, signature and extensions, behind overloaded get/set method pairs. The copy
 * constructor reads every field through its getter, so the extension list and the signature get
 * the same handling they get for outside callers, and Clone delegates to it. Extensions are kept
 * either as null or as a non-empty list owned by this object.
 */
using System;
using System.Collections.Generic;

#pragma warning disable 1591

internal sealed class TimeStampRequestData : IMatchable<CellReference2>, ICloneable, IValueSource
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private DataSource policy;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private DateTime? timestamp;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private IList<ConfigDefaults> extensions;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Org.BouncyCastle.Math.BigInteger nonce;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Org.BouncyCastle.Math.BigInteger serialNumber;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private CertificateWrapper2 hashAlgorithm;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool certReq;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool signed;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private byte[] signature;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool critical;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Org.BouncyCastle.Math.BigInteger exponent;

    public TimeStampRequestData()
    {
    }

    public TimeStampRequestData(TimeStampRequestData other)
    {
        // A null source throws NullReferenceException here. Policy, hash algorithm and the
        // BigInteger values are shared by reference, and BigInteger is immutable.
        policy = other.Provide();
        timestamp = other.Timestamp();
        // The getter returns a new list, so the clone can add extensions without affecting the
        // source, though the extension objects themselves are shared.
        extensions = other.Extensions();
        nonce = other.Nonce();
        serialNumber = other.SerialNumber();
        signed = other.Signed();
        certReq = other.CertReq();
        exponent = other.Exponent();
        hashAlgorithm = other.HashAlgorithm();
        critical = other.Critical();
        signature = other.Signature();
    }

    public object Clone()
    {
        return new TimeStampRequestData(this);
    }

    public void AddExtension(ConfigDefaults extension)
    {
        // The list is created on the first add, so an object that never receives an extension
        // keeps a null list.
        if (extension == null)
        {
            throw new ArgumentNullException(StringTable.Get(-301635567));
        }

        if (extensions == null)
        {
            extensions = new List<ConfigDefaults>();
        }

        extensions.Add(extension);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public DataSource Provide()
    {
        return policy;
    }

    public void Policy(DataSource value)
    {
        policy = value;
    }

    public DateTime? Timestamp()
    {
        return timestamp;
    }

    public void Timestamp(DateTime? value)
    {
        timestamp = value;
    }

    public IList<ConfigDefaults> Extensions()
    {
        // Callers get a new list on each call, so changes they make to it do not reach the stored
        // extensions. Null means none were set.
        if (extensions == null)
        {
            return null;
        }

        return new List<ConfigDefaults>(extensions);
    }

    public void Extensions(IList<ConfigDefaults> value)
    {
        // Null and empty inputs both become null, so passing an empty list makes the getter return
        // null rather than an empty list. Any other input is copied into a new list.
        if (value == null || value.Count < 1)
        {
            extensions = null;
            return;
        }

        extensions = new List<ConfigDefaults>(value);
    }

    public Org.BouncyCastle.Math.BigInteger Nonce()
    {
        return nonce;
    }

    public void Nonce(Org.BouncyCastle.Math.BigInteger value)
    {
        nonce = value;
    }

    public Org.BouncyCastle.Math.BigInteger SerialNumber()
    {
        return serialNumber;
    }

    public void SerialNumber(Org.BouncyCastle.Math.BigInteger value)
    {
        serialNumber = value;
    }

    public CertificateWrapper2 HashAlgorithm()
    {
        return hashAlgorithm;
    }

    public void HashAlgorithm(CertificateWrapper2 value)
    {
        hashAlgorithm = value;
    }

    public bool CertReq()
    {
        return certReq;
    }

    public void CertReq(bool value)
    {
        certReq = value;
    }

    public bool Signed()
    {
        return signed;
    }

    public void Signed(bool value)
    {
        signed = value;
    }

    public byte[] Signature()
    {
        return ArrayCopier.Copy(signature);
    }

    public void Signature(byte[] value)
    {
        signature = ArrayCopier.Copy(value);
    }

    public bool Critical()
    {
        return critical;
    }

    public void Critical(bool value)
    {
        critical = value;
    }

    public Org.BouncyCastle.Math.BigInteger Exponent()
    {
        return exponent;
    }

    public void Exponent(Org.BouncyCastle.Math.BigInteger value)
    {
        exponent = value;
    }
}
#pragma warning restore 1591
