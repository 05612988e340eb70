/// <summary>
/// Supplies the key, initialization vector, algorithm, key length and an enabled switch for
/// encryption.
/// </summary>
internal interface ICryptoParams
{
    byte[] GetKey();
    byte[] GetIv();
    bool GetIsEnabled();
    dss GetAlgorithm();
    int GetKeyLength();
}
