/*
 * Loads a boi font from an archive, a file path or a stream, giving an izp result typed by mse.msf
 * and boi.
 */
using System.IO;

internal interface IFontLoader
{
    izp<mse.msf, boi> LoadFont(boi font, IStreamArchive archive);
    izp<mse.msf, boi> LoadFont(boi font, string path);
    izp<mse.msf, boi> LoadFont(boi font, Stream stream);
}
