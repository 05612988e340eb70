/*
 * Registers an audio loader. CanLoad lists the nine audio formats it accepts. Create builds the
 * factory, and the base class ties it to AudioStreamDocument as the document type.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class AudioLoader : ConverterFactoryBase
{
    public static readonly IEnumerable<FileType> CanLoad = new FileType[] {
        AudioFileType.Mp3, AudioFileType.Aac, AudioFileType.Aiff, AudioFileType.Flac, AudioFileType.M4a, AudioFileType.Wma, AudioFileType.Ac3, AudioFileType.Ogg, AudioFileType.Wav };
    public static AudioLoader Create(ConverterSettings settings) { return new AudioLoader(settings); }
    AudioLoader(ConverterSettings settings) : base(settings, typeof(AudioStreamDocument)) { }
}
