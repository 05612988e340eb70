/*
 * Reads an encryption dictionary from the header and copies its settings into the object returned
 * by dkqq. It looks up a nested filter dictionary under a filters entry and picks a crypto
 * algorithm from that dictionary's method name and the rValue from dkqa. It then copies the
 * optional Filter, SubFilter and Version entries when they are present. Finally it passes a flag
 * value to dkpx if the matching entry holds one.
 */
using System;
using DraneZo;

internal class EncryptionConfigurator2: pac
{
  protected override void PrepareOutput(SecuritySettings encryptTs)
  {
    this.ApplyEncryptionDictionary(this.GetHeader(), this.dkqa());
  }

  private void ApplyEncryptionDictionary(INamedValueMap encrDict, int rValue)
  {
    INamedValueMap filtersDict = encrDict.GetChild(StringDecoder2.GetString(1581196360)).__na9da9eac0c02df734c1add76();
    // A missing filters dictionary or filter entry is reported as unsupported instead of falling
    // back to defaults.
    if (filtersDict == null)
      throw new NotSupportedException(StringDecoder2.GetString(1581120354));
    INamedValueMap filterDict = filtersDict.GetChild(StringDecoder2.GetString(1581106477)).__na9da9eac0c02df734c1add76();
    if (filterDict == null)
      throw new NotSupportedException(StringDecoder2.GetString(1581106580));
    this.dkqq().Algorithm(this.GetCryptoAlgorithm(filterDict, rValue));
    if (encrDict.ContainsKey(StringDecoder2.GetString(1581119503)))
      this.dkqq().Filter(encrDict.GetChild(StringDecoder2.GetString(1581119503)).ToString());
    if (encrDict.ContainsKey(StringDecoder2.GetString(1581119488)))
      this.dkqq().SubFilter(encrDict.GetChild(StringDecoder2.GetString(1581119488)).ToString());
    if (encrDict.ContainsKey(StringDecoder2.GetString(1581106618)))
      this.dkqq().Version(encrDict.GetChild(StringDecoder2.GetString(1581106618)).ToString());
    IStreamObject streamObject = encrDict.GetChild(StringDecoder2.GetString(1581121509));
    // A missing entry, or one without a flag value, leaves dkpx uncalled, and the settings already
    // applied still stand.
    if (streamObject == null)
      return;
    IFlagValue flagValue = streamObject.GetFwk();
    if (flagValue == null)
      return;
    this.dkpx(flagValue.GetFlag());
  }

  private CryptoAlgorithm GetCryptoAlgorithm(INamedValueMap cfDict, int rValue)
  {
    string str = cfDict.GetChild(StringDecoder2.GetString(1581121338)).ToString();
    CryptoAlgorithm cryptoAlgorithm;
    if (str == StringDecoder2.GetString(1581121315))
      cryptoAlgorithm = CryptoAlgorithm.RC4x128;
    else if (str == StringDecoder2.GetString(1581121484))
      cryptoAlgorithm = CryptoAlgorithm.AESx128;
    else if (str == StringDecoder2.GetString(1581119580))
      cryptoAlgorithm = CryptoAlgorithm.AESx256;
    else
      throw new NotSupportedException(StringDecoder2.GetString(1581121472));
    // AESx256 needs an rValue of 5 or higher. For example, rValue 4 with that method throws, while
    // RC4x128 and AESx128 pass for any rValue.
    if (rValue < 5 && cryptoAlgorithm == CryptoAlgorithm.AESx256)
      throw new InvalidOperationException(StringDecoder2.GetString(1581121472));
    return cryptoAlgorithm;
  }
}
