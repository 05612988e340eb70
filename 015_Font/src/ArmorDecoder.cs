/*
 * Collects one fixed-size block of bytes from the parser's input, passing each byte through a
 * stream cipher, and then exposes that block minus a leading run of bytes. NotifyOwner opens the
 * block: it allocates a writer sized to the block and turns collection on. Advance then feeds each
 * input byte through the cipher into the writer until the block length is reached, and the byte
 * after the block must be a separator. NotifyHost copies the collected bytes into the result,
 * skipping as many leading bytes as the context level gives. Reset clears the result and writer
 * and creates a fresh cipher, so each Reset restarts the cipher state.
 */
using System;
using System.Text;

internal sealed class ArmorDecoder
    : GuardedDecoder, ScanContext
{
    private byte[]
    result;

    private ByteWriter
    writer;

    private StreamCipher
    cipher;

    private byte[]
    separators;

    private int
    blockSize;

    private int
    position;

    private bool
    collecting;

    public ArmorDecoder(
        ParseOptions
            options,
        GuardedDecoder
            parent
    )
        : base(
              options,
              parent)
    {
        this.SetTerminal(true);
        this.Suffixes = new[] {
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183131)),
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905183137)),
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195529)),
            Encoding.ASCII.GetBytes(StringDecoder.GetString(1905195520))
        };

        this.Prefixes = new[]
        {
            Encoding.ASCII.GetBytes(StringDecoder.GetString( 1905183151)),//0
            Encoding.ASCII.GetBytes(StringDecoder.GetString( 1905183162)),//1
            Encoding.ASCII.GetBytes(StringDecoder.GetString( 1905183169)),//2
            Encoding.ASCII.GetBytes(StringDecoder.GetString( 1905183180)),//3
            Encoding.ASCII.GetBytes(StringDecoder.GetString( 1905195562)),//4
            Encoding.ASCII.GetBytes(StringDecoder.GetString( 1905195568)),//5
            Encoding.ASCII.GetBytes(StringDecoder.GetString( 1905195542)),//6
            Encoding.ASCII.GetBytes(StringDecoder.GetString( 1905195548)),//7
            Encoding.ASCII.GetBytes(StringDecoder.GetString( 1905183195)),//8
            Encoding.ASCII.GetBytes(StringDecoder.GetString( 1905182914)) //9
        };

        // Bytes 32 and 10 (space and line feed) are the only bytes accepted right after a full
        // block.
        this.separators = new byte[] { 32, 10 };
    }

    public byte[]
    GetResult()
    {
        ArmorDecoder that = this;

        return that.result;
    }

    public int
    GetPosition()
    {
        return this.position;
    }

    public void
    SetPosition(
        int value
    )
    {
        this.position = value;
    }

    public int
    GetBlockSize()
    {
        return this.blockSize;
    }

    public void
    SetBlockSize(
        int value
    )
    {
        this.blockSize = value;
    }

    public override void
    Reset(
    )
    {
        this.result = null;
        this.writer = null;
        this.cipher = new StreamCipher(StreamCipher.CodeMode.Decrypt);
        base.Reset();
    }

    protected override void
    Advance(
        int
            index
    )
    {
        int
        length = this.GetBlockSize();
        // Once index lies past the block, counted from Position, collection stops and that byte
        // must be a separator. With block size 4 and Position 10, indexes 10 to 13 are collected,
        // and index 14 must be a space or line feed or a FontLoadException naming the index is
        // thrown.
        if ((index - this.Position) + 1 > length) {
            this.collecting = false;
            if (Array.IndexOf(this.separators, this.Input[index]) == -1) {
                throw new FontLoadException(
                    string.Format(StringDecoder.GetString(1905183215), index));
            }
        }

        if (this.collecting == true) {
            byte b = this.cipher.Encrypt(this.Input[index]);
            this.writer.Write(b);
        }
        base.Advance(index);
    }

    protected override void
    NotifyOwner(
        )
    {
        base.NotifyOwner();
        // This must run before Advance collects, because Advance writes to this writer; its
        // capacity is the block size set beforehand.
        this.writer = new ByteWriter(this.GetBlockSize());
        this.collecting = true;
    }

    protected override void
    NotifyHost(
        )
    {
        // With 100 collected bytes and a context level of 4, the result holds 96 bytes copied from
        // offset 4. A level larger than the collected length gives a negative array size and
        // throws.
        this.result = new byte[this.writer.GetLength()
            - this.GetContext().GetLevel()];

        Array.Copy(
            this.writer.GetBuffer(),
            this.GetContext().GetLevel(),
            this.result,
            0,
            this.writer.GetLength()
                - this.GetContext().GetLevel());

        base.NotifyHost();
    }
}
