/*
 * A record whose base is given 6 at construction; SerializeBytes fills an array sized by GetLength
 * with a fixed lead byte, the four BitConverter bytes of Level, then a fixed trailing byte.
 */
using System;

internal sealed class IntegerRecord : RecordBase
{
    private int level;

    public IntegerRecord()
        : base( 6 )
    {
    }

    public int Level()
    {
        return this.level;
    }

    public void Level(int value)
    {
        this.level = value;
    }

    public override string FormatText( params string[] values )
    {
        return string.Format( StringTable.GetString2( -231421945 ), values );
    }

    public override byte[] SerializeBytes()
    {
        byte[] bytes = new byte[this.GetLength()];
        bytes[0] = 163;
        // BitConverter follows the machine's byte order, so on a little-endian machine a Level of
        // 1 puts 1, 0, 0, 0 into bytes 1 to 4.
        Array.Copy( BitConverter.GetBytes( this.level ), 0, bytes, 1, 4 );
        bytes[5] = 147;
        return bytes;
    }

}
