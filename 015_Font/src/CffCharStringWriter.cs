/*
 * Encrypts each byte the guarded decoder consumes with a char-string stream cipher and, when
 * matching ends, keeps the encrypted bytes minus a leading run whose length is the context level.
 * Reset clears the output and starts a new cipher, NotifyOwner then allocates the writer sized by
 * Capacity, Advance encrypts and writes one input byte, and NotifyHost trims the result. Advance
 * therefore needs NotifyOwner to have run after the last Reset, since Reset leaves the writer
 * null.
 */
using System.Text;

internal sealed class CffCharStringWriter : GuardedDecoder, ScanContext
{
  private byte[] encodedBytes;
  private ByteWriter writer;
  private StreamCipher cipher;
  private int capacity;
  private int position;

  public CffCharStringWriter(ParseOptions options, GuardedDecoder parent)
    : base(options, parent)
  {
    this.SetTerminal(true);
    this.Suffixes = new byte[][]
    {
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183131)),
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183137)),
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195529)),
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195520))
    };

    this.Prefixes = new byte[][]
    {
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183286)),
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183293)),
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183304)),
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183318)),
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182705)),
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182699)),
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182690)),
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905182677)),
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183324)),
      Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183344))
    };
  }

  public byte[] GetEncodedBytes()
  {
    return encodedBytes;
  }

  public int Position
  {
    get
    {
      return position;
    }

    set
    {
      position = value;
    }
  }

  public int Capacity
  {
    get
    {
      return capacity;
    }

    set
    {
      capacity = value;
    }
  }

  public override void Reset()
  {
    encodedBytes = null;
    writer = null;
    // A fresh cipher on every Reset restarts the cipher state, so each new match is encrypted from
    // the start instead of continuing from the previous one.
    cipher = new StreamCipher(StreamCipher.CodeMode.CharString);
    base.Reset();
  }

  protected override void Advance(int code)
  {
    byte item = cipher.Encrypt(Input[code]);
    writer.Write(item);
    base.Advance(code);
  }

  protected override void NotifyOwner()
  {
    base.NotifyOwner();
    writer = new ByteWriter(Capacity);
  }

  protected override void NotifyHost()
  {
    // The first GetLevel() written bytes are dropped: for example, 20 bytes written with a level
    // of 4 give a 16-byte result copied from offset 4.
    encodedBytes = new byte[writer.GetLength() - GetContext().GetLevel()];
    System.Array.Copy(writer.GetBuffer(), GetContext().GetLevel(), encodedBytes, 0, writer.GetLength() - GetContext().GetLevel());
    base.NotifyHost();
  }
}
