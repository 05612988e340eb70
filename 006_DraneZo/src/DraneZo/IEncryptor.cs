/*
 * Disposable contract that encrypts a byte array and reports cipher info and an algorithm name.
 */
#nullable disable
using System;

namespace DraneZo;

internal interface IEncryptor : IDisposable
{
  byte[] Encrypt(byte[] arg0);

  vr GetCipherInfo();

  string GetAlgorithm();
}
