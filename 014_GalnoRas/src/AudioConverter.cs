/*
 * Converts an audio document by handing it to the converter carried in its load options, then
 * copying the converted stream into the output. WriteOutput first checks that the load options are
 * AudioLoadOptions and hold a converter, then asks that converter for a converted stream, rewinds
 * it and copies it out. WritePage always refuses, so output is produced only as a whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class AudioConverter : ConverterBase<AudioStreamDocument, AudioConvertOptions>
{
    public AudioConverter(ConversionRequest a)
        : base(a)
    {
    }

    /// <summary>
    /// Pairs every type AudioLoader can load with every audio file type as a target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<AudioStreamDocument, AudioConvertOptions>.CreateSourceTargetPairs(AudioLoader.CanLoad, FileType.GetAll<AudioFileType>());

    protected override void WriteOutput(AudioStreamDocument a, Stream b, CancellationToken c = default(CancellationToken))
    {
        AudioStreamDocument d = a;
        AudioLoadOptions h = a.GetLoadOptions() as AudioLoadOptions;
        if (h == null)
        {
            throw new InvalidConverterSettingsException(ResourceStrings.GetString(1061102131));
        }

        if (h.GetAudioConverter() == null)
        {
            throw new InvalidConverterSettingsException(ResourceStrings.GetString(1061102291));
        }

        Stream e = h.GetAudioConverter().ConvertAudio(d.GetDocument(), GetConvertOptions());
        try
        {
            byte[] f = new byte[16384];
            // Rewinding needs the returned stream to be seekable; the copy then runs in 16 KB
            // chunks until Read returns 0.
            e.Seek(0L, SeekOrigin.Begin);
            int g;
            while ((g = e.Read(f, 0, f.Length)) > 0)
            {
                b.Write(f, 0, g);
            }
        }
        finally
        {
            // Disposed even if the copy throws.
            e.Dispose();
        }
    }

    protected override void WritePage(AudioStreamDocument a, Stream b, int c, CancellationToken d = default(CancellationToken))
    {
        throw new NotSupportedException(ResourceStrings.GetString(1061102236));
    }
}
