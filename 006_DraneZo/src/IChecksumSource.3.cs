/// <summary>
/// Provides a checksum both as an int and as a byte array.
/// </summary>
internal interface IChecksumSource { int GetChecksum(); byte[] GetChecksumBytes(); }
