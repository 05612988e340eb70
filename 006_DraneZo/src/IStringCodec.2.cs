/*
 * File naming and storage contract. It builds names and paths from a hash, a hash transform and a
 * file name, and decodes link paths into relative directories. It also stores files and reads,
 * writes or saves stream content.
 */
using System.IO;

internal interface IStringCodec {
    who GetSettings();
    string BuildName(byte[] hash, bbe hashTransform, string fileName);
    string BuildPath(byte[] hash, bbe hashTransform, string fileName);
    bool TryDecode(string linkPath, ref string relativeDirPath);
    void Store(string fileSrc, string fileDest);
    string ReadText(Stream stream, string outputFileName);
    void WriteText(Stream stream, string fileName);
    string CreateName(int arrayLength, int byteLength);
    string SaveStream(Stream stream, string outputFileName);
    string Reset();
}
