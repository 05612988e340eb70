/*
 * Reads the table directory of a font stream. ReadEntries requires a readable, seekable, non-empty
 * stream and records its length. It then reads a 32-bit signature at offset 0 and hands off to a
 * compressed or a plain directory reader, which also yields the header. LoadEntries passes that
 * sorted directory, a sizer of 8 for every entry, the header's flavor and SourceStream on to
 * LoadTables. GetStreamLength stays 0 until ReadEntries has run.
 */
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Reads the table entries of a compressed font stream.
/// </summary>
internal sealed class EntryStreamReader2 : AnalyzerBase
{
    #region Variable declaration

    protected IDataSource2 m_file = null;
    private long fileLength = 0;

    #endregion

    #region Constructor

    public EntryStreamReader2( IDataSource2 file, Stream docStream )
    {
        m_file = file;
        SourceStream = docStream;
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Loads the table entries from the stream.
    /// </summary>
    public override void LoadEntries()
    {
        IStyleDefinition trailer;
        // The header comes back as an out value and supplies the flavor for loading the tables.
        SortedDictionary<string, AnalyzerBase.IStyleEntry> xref = ReadEntries(out trailer);
        LoadTables(xref, (AnalyzerBase.EntrySizer)((e) => 8), trailer.GetFlavor(), SourceStream);
    }

    public long GetStreamLength()
    {
        return fileLength;
    }


    #region Reading entries

    /// <summary>
    /// Reads the table directory of the stream.
    /// </summary>
    /// <returns>Table entries.</returns>
    protected SortedDictionary<string, AnalyzerBase.IStyleEntry> ReadEntries(out IStyleDefinition resultTrailer)
    {            
        Stream baseStream = m_file.GetStream();
        if ( !baseStream.CanRead || !baseStream.CanSeek)
            throw new XrefLoadException("Stream does not support reading or seeking");

        if ( baseStream.Length == 0 )
            throw new XrefLoadException("Stream is empty");

        // This is the only place the stored length is set.
        fileLength = baseStream.Length;

        BinaryInput reader = null;
        try
        {
            // Rewinding first makes the signature come from the start whatever the stream position
            // was.
            baseStream.Seek( 0, SeekOrigin.Begin );
            reader = new BinaryInput( m_file );
            uint buffRes = reader.ReadUInt32();

            // The compressed layout has its own reader, which returns both the directory and the
            // header.
            if ( buffRes == 2001684038 )
            {
                CompressedEntryReader factory = new CompressedEntryReader(reader, buffRes);
                SortedDictionary<string, AnalyzerBase.IStyleEntry> res = factory.ReadDirectory();
                resultTrailer = factory.GetHeader();
                return res;
            }

            if ( buffRes == 2001684018 )
            {
                // The plain layout parses its header here. One flavor value is rejected as needing
                // a trailer instead.
                resultTrailer = new HeaderInfo2();
                resultTrailer.SetSignature( buffRes );
                HeaderParser.ParseHeader( reader, resultTrailer as HeaderInfo2 );
                if ( resultTrailer.GetFlavor() == 1953784678 )
                    throw new XrefLoadException("Trailer was expected");

                return new PlainEntryReader( reader, resultTrailer as HeaderInfo2 ).ReadDirectory();
            }
            // Any other signature is reported with its numeric value.
            throw new XrefLoadException( string.Format(StringTable5.Lookup(-844773673), buffRes) );
        }
        catch (Exception)
        {
            throw new XrefLoadException( StringTable5.Lookup(-844773638) );
        }
        finally
        {
            // The reader is disposed on success and failure alike.
            if ( reader != null ) reader.Dispose();
        }
    }

    protected void ReadChunk( BinaryInput reader, uint ref_count, SortedDictionary<string, AnalyzerBase.IStyleEntry> xref )
    {
    }

    protected void ReadTrailer( BinaryInput reader, uint num_objects, SortedDictionary<string, AnalyzerBase.IStyleEntry> xref )
    {
    }
    #endregion
    #endregion
}
