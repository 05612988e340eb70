/*
 * Reads the format fields of WAV audio into a WavPackage once TryReadHeader succeeds and the
 * stream holds at least 44 bytes. Otherwise Load returns null.
 */
using System.IO;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Audio;

internal sealed class WavLoader : RecordContainer
{
    public WavPackage Load() {
        if (!TryReadHeader()) {
            return null;
        }
        if (ActiveStream().Length < 44) {
            return null;
        }
        Stream stream = ActiveStream();
        return ReadFormat(stream);
    }
    private WavPackage ReadFormat(Stream stream) {
        // The 4-byte chunk id must match the StringTable value, or InvalidFormatException is
        // thrown.
        if (GetConverter().ReadString(stream, 4) != StringTable.GetTagName(-510281432)) {
            throw new InvalidFormatException(StringTable.GetTagName(-510281419));
        }
        // The 4-byte chunk size is read only to move past it. The six fields after it take 16
        // bytes in this fixed order, so the reads cannot be reordered.
        GetConverter().ReadInt32(stream, 4);
        int audioFormat = GetConverter().ReadUInt16(stream, 2);
        int numberOfChannels = GetConverter().ReadUInt16(stream, 2);
        int sampleRate = GetConverter().ReadInt32(stream, 4);
        int byteRate = GetConverter().ReadInt32(stream, 4);
        int blockAlign = GetConverter().ReadUInt16(stream, 2);
        int bitsPerSample = GetConverter().ReadUInt16(stream, 2);
        WavPackage package = new WavPackage();
        package.SetAudioFormat(audioFormat);
        package.SetNumberOfChannels(numberOfChannels);
        package.SetSampleRate(sampleRate);
        package.SetByteRate(byteRate);
        package.SetBlockAlign(blockAlign);
        package.SetBitsPerSample(bitsPerSample);
        return package;
    }

}
