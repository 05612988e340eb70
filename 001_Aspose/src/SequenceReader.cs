/*
 * Reads CertificateWrapper2 items from ASN.1 data one at a time. Read peeks the first byte: 0x30,
 * the DER SEQUENCE tag, goes to ReadSequence, and anything else to the static decoder's
 * ReadSection. A sequence led by an identifier matching ChartKey047 queues its entries in pending
 * for later Read calls on the same stream. EnumerateItems calls Read until it returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
sealed internal class SequenceReader
{
    private static readonly SequenceDecoder decoder = new SequenceDecoder(StringTable.xjd(-301832566));
    private Chain pending;
    private int pendingIndex;
    private Stream currentStream;
    /// <summary>
    /// A sequence needs at least two items, the first an identifier equal to ChartKey047 and the
    /// second convertible through axdy; otherwise the whole collection becomes one item.
    /// </summary>
    private CertificateWrapper2 ReadSequence(ByteSource3 c)
    {
      Asn1Collection items = (Asn1Collection) c.bmfz();
      if (items.Count > 1)
      {
        ObjectIdentifier identifier = items[0] as ObjectIdentifier;
        FunctionArguments arguments;
        if (identifier != null && ChartRecordKeys.ChartKey047.IsSameAs((BinaryObject) identifier) && Helper.axdy<bool, FunctionArguments>(items[1], 0, true, out arguments, new Func<CellRangeExpression, bool, FunctionArguments>(FunctionArguments.FromSourceAlternate)))
        {
          this.pending = arguments.GetLowerBound();
          return this.NextPending();
        }
      }
      return new CertificateWrapper2(TripleKeyHolder.FromObject((object) items));
    }

    private CertificateWrapper2 ReadSection(Stream c)
    {
      Asn1Collection section = SequenceReader.decoder.ReadSection(c);
      return section != null ? new CertificateWrapper2(TripleKeyHolder.FromObject((object) section)) : (CertificateWrapper2) null;
    }

    /// <summary>
    /// Entries that axdy cannot convert are skipped, and pendingIndex keeps its place between
    /// calls.
    /// </summary>
    private CertificateWrapper2 NextPending()
    {
      if (this.pending != null)
      {
        while (this.pendingIndex < this.pending.Count)
        {
          TripleKeyHolder entry;
          if (Helper.axdy<bool, TripleKeyHolder>((object) this.pending[this.pendingIndex++], 2, false, out entry, new Func<CellRangeExpression, bool, TripleKeyHolder>(TripleKeyHolder.FromSourceStrict)))
            return new CertificateWrapper2(entry);
        }
      }
      return (CertificateWrapper2) null;
    }

    public CertificateWrapper2 ParseBytes(byte[] c)
    {
      using (MemoryStream memoryStream = new MemoryStream(c, false))
        return this.Read((Stream) memoryStream);
    }

    public IList<CertificateWrapper2> ReadAll(byte[] c)
    {
      using (MemoryStream memoryStream = new MemoryStream(c, false))
        return this.ReadList((Stream) memoryStream);
    }

    public CertificateWrapper2 Read(Stream c)
    {
      if (c == null)
        throw new ArgumentNullException(StringTable.xjd(-301635472));
      if (!c.CanRead)
        throw new ArgumentException(StringTable.xjd(-301635475), StringTable.xjd(-301635506));
      // Passing a different stream drops any queued entries, so pending never mixes data from two
      // streams.
      if (this.currentStream == null)
      {
        this.currentStream = c;
        this.pending = (Chain) null;
        this.pendingIndex = 0;
      }
      else if (this.currentStream != c)
      {
        this.currentStream = c;
        this.pending = (Chain) null;
        this.pendingIndex = 0;
      }
      try
      {
        // Queued entries are served before the stream is read again; once they run out, one call
        // returns null, which ends an EnumerateItems loop at that point.
        if (this.pending != null)
        {
          if (this.pendingIndex != this.pending.Count)
            return this.NextPending();
          this.pending = (Chain) null;
          this.pendingIndex = 0;
          return (CertificateWrapper2) null;
        }
        int num = c.ReadByte();
        if (num < 0)
          return (CertificateWrapper2) null;
        // The peeked byte is given back by seeking on a seekable stream, or by wrapping it in a
        // ReplayStream that receives the byte through bgxv.
        if (c.CanSeek)
        {
          c.Seek(-1L, SeekOrigin.Current);
        }
        else
        {
          ReplayStream replay = new ReplayStream(c);
          replay.bgxv(num);
          c = (Stream) replay;
        }
        if (num != 48)
          return this.ReadSection(c);
        using (ByteSource3 source = new ByteSource3(c, true))
          return this.ReadSequence(source);
      }
      catch (ParseException)
      {
        throw;
      }
      catch (Exception ex)
      {
        throw new ParseException(StringTable.xjd(-301635141), ex);
      }
    }

    public IList<CertificateWrapper2> ReadList(Stream c)
    {
      return (IList<CertificateWrapper2>) new List<CertificateWrapper2>(this.EnumerateItems(c));
    }

    public IEnumerable<CertificateWrapper2> EnumerateItems(Stream c)
    {
      CertificateWrapper2 item;
      while ((item = this.Read(c)) != null)
        yield return item;
    }
}
