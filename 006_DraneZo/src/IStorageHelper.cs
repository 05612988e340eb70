/// <summary>
/// Storage utility contract around an fsu. Two encoders turn a byte array, a vc and a string into a
/// string, and TryGetFile reports success and can overwrite its ref string. Further members copy
/// files, read text from a stream, write a stream, build a name from two ints, hash a stream and
/// make a timestamp string.
/// </summary>
internal interface IStorageHelper
{
    fsu GetStorage();

    string EncodeData2(byte[] p0, vc p1, string p2);

    string EncodeData(byte[] p0, vc p1, string p2);

    bool TryGetFile(string p0, ref string p1);

    void CopyFile(string p0, string p1);

    string ReadText(System.IO.Stream p0, string p1);

    void WriteFile(System.IO.Stream p0, string p1);

    string GenerateName(int p0, int p1);

    string ComputeHash(System.IO.Stream p0, string p1);

    string CreateTimestamp();
}
