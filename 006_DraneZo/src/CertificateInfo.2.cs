/*
 * Wraps an X509Data and exposes its fields through getters, then checks them in Validate against
 * allow lists supplied by the caller. When built from a stream, X509Data parses the input, and
 * cast and argument errors are rethrown as ValidationException. Validate stops at the first failed
 * check, in this order: serial, issuer, extensions, then encoded serial length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;


internal sealed class CertificateInfo
{
      private readonly X509Data certificateData;
      public CertificateInfo(X509Data data)
      {
            certificateData = data;
      }
      /// <summary>
      /// Only InvalidCastException and ArgumentException are wrapped, keeping the original as inner
      /// exception; any other parse error propagates unchanged.
      /// </summary>
      public CertificateInfo(Stream stream)
      {
            try
            {
                  certificateData = new X509Data(stream);
            }
            catch (InvalidCastException innerException)
            {
                  throw new ValidationException(StringTable.bjbg(391947636), innerException);
            }
            catch (ArgumentException innerException2)
            {
                  throw new ValidationException(StringTable.bjbg(391947636), innerException2);
            }
      }
      public int GetVersion()
      {

            return certificateData.cusb().dwio();
      }
      public string GetSerialNumber()
      {

            return certificateData.cusc().flsw().ToString();
      }
      public byte[] GetEncodedSerial()
      {

            return certificateData.cusc().flsx();
      }
      public string GetIssuerName()
      {
            if (certificateData.cusd() != null)
            {
                  return certificateData.cusd().ToString();
            }
            return null;
      }
      /// <summary>
      /// Returns -1 when cuse() is null, so callers can tell an absent value from a present zero.
      /// </summary>
      public int GetPathLengthConstraint()
      {
            if (certificateData.cuse() != null)
            {
                  return certificateData.cuse().dwio();
            }
            return -1;
      }
      /// <summary>
      /// All three conditions must hold: cusf() present, its kind BasicConstraints, and dwio()
      /// nonzero; any other combination yields false.
      /// </summary>
      public bool IsCertificateAuthority()
      {
            if (certificateData.cusf() != null && certificateData.cusf().dwik() == ConstraintKind.BasicConstraints && certificateData.cusf().dwio() != 0)
            {
                  return true;
            }
            return false;
      }
      public X509ExtensionCollection GetExtensions()
      {

            return certificateData.cusg();
      }
      /// <summary>
      /// The serial is always checked against allowedSerials; a null allowedIssuers or a null
      /// issuer skips the issuer check, and a null allowedExtensions or a null extension collection
      /// skips the extension check. Each thrown message has a fixed number appended.
      /// </summary>
      public void Validate(List<string> allowedSerials, IList<string> allowedIssuers, IList<X509Extension> allowedExtensions)
      {
            int num = 128;
            if (!allowedSerials.Contains(GetSerialNumber()))
            {
                  throw new ValidationException(StringTable.bjbg(391947676) + num);
            }
            if (allowedIssuers != null && GetIssuerName() != null && !allowedIssuers.Contains(GetIssuerName()))
            {
                  throw new ValidationException(StringTable.bjbg(391947723) + 256);
            }
            if (GetExtensions() != null && allowedExtensions != null)
            {
                  // Extensions are matched by OID value only; a single extension whose OID is
                  // absent from allowedExtensions fails the whole check.
                  foreach (X509Extension item in GetExtensions())
                  {
                        if (!allowedExtensions.Any(a => a.Oid.Value == item.Oid.Value))
                        {
                              throw new ValidationException(StringTable.bjbg(391947747) + 8388608);
                        }
                  }
            }
            // The raw encoded serial must be exactly 20 bytes, independent of the string form
            // matched above.
            if (20 != GetEncodedSerial().Length)
            {
                  throw new ValidationException(StringTable.bjbg(391947294) + 4);
            }
      }
      public byte[] GetPublicKey()
      {

            return certificateData.cush().dwie();
      }
}
