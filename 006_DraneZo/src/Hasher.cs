/*
 * Picks a digest routine by DigestKind. Primary runs anrn on a new DigestEngine, and Secondary
 * runs ComputeHash on a new DigestComputer. Any other value throws ArgumentException.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

using Microsoft.Win32;

internal sealed class Hasher
{
    internal static byte[] ComputeDigest(DigestKind kind, byte[] data)
    {
        switch (kind)
        {
            case DigestKind.Primary:
                return (new DigestEngine()).anrn(data);
            case DigestKind.Secondary:
                DigestComputer computer = new DigestComputer();
                return computer.ComputeHash(data);
        }
        // This line is reached only when kind matches neither case, because both cases return.
        throw new ArgumentException("HashAlgorithm specified an invalid value.");
    }
}
