/*
 * Signs an already computed hash with the ECDsa key the signer was given. The settings and the
 * algorithm string are only stored and reported back to callers, and Dispose releases the key.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

internal sealed class EcdsaSigner : ITokenProtector, IDisposable
{
  private readonly ECDsa key;
  private HashComputer settings;
  private readonly string algorithm;

  internal EcdsaSigner(ECDsa key, HashComputer settings, string algorithm)
  {
    this.key = key;
    this.SetSettings(settings);
    this.algorithm = algorithm;
  }

  [SpecialName]
  public HashComputer GetSettings() => this.settings;

  private void SetSettings(HashComputer value)=>this.settings = value;

  /// <summary>
  /// SignHash does no hashing, so the caller must pass a digest that was produced beforehand.
  /// </summary>
  public byte[] Transform(byte[] hash) => this.key.SignHash(hash);

  [SpecialName]
  public string GetAlgorithm() => this.algorithm;

  /// <summary>
  /// The signer disposes the key it was handed, so the caller must not use that key afterwards.
  /// </summary>
  public void Dispose()
  {
    if (this.key == null)
      return;
    this.key.Dispose();
  }
}
