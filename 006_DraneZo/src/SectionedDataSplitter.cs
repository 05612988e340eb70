/*
 * Splits a byte buffer into parts using offsets from its SectionHeader. Content runs from byte 10
 * up to akub, Footer from akub up to akuc, and Trailer from akuc to the end.
 */
using System;

internal sealed class SectionedDataSplitter
{
  public SectionHeader Header;

  public byte[] Content;

  public byte[] Footer;

  public byte[] Trailer;

  public SectionedDataSplitter(byte[] data)
  {
    this.Header = new SectionHeader(data);

    // Only header value 3 is accepted; any other value throws before anything is copied.
    if (this.Header.aktz != 3)
    {
      throw new InvalidOperationException("STSIG error, bit SPst is " + this.Header.aktz);
    }

    if (this.Header.akuc <= this.Header.akub)
    {
      throw new InvalidOperationException("STSIG error: ");
    }

    // For example, with akub 50, akuc 80 and 100 bytes, Content is 40 bytes, Footer 30 and Trailer
    // 20.
    this.Content = new byte[this.Header.akub - 10];
    this.Footer = new byte[this.Header.akuc - this.Header.akub];
    this.Trailer = new byte[data.Length - this.Header.akuc];

    System.Buffer.BlockCopy(data, 10, this.Content, 0, this.Content.Length);
    System.Buffer.BlockCopy(data, (int)this.Header.akub, this.Footer, 0, this.Footer.Length);
    System.Buffer.BlockCopy(data, (int)this.Header.akuc, this.Trailer, 0, this.Trailer.Length);
  }
}
