/*
 * Defines the primitive reads that subclasses implement over a positioned byte source, and builds
 * composite reads on top of them: fixed-point and 2.14 numbers, 16-bit arrays, terminated lists, a
 * stack of saved positions, and a flags word tested bit by bit. Every composite read advances the
 * source only through the abstract primitives, so the result depends on the subclass's byte order
 * and position handling.
 */
using System;
using System.Linq;
using System.Collections.Generic;

abstract class BinaryReaderBase
{
    private int flags;

    /// <summary>
    /// Saved positions. Each PopPosition must match an earlier PushPosition, because Pop on an
    /// empty Stack throws InvalidOperationException.
    /// </summary>
    private Stack<long?> positions = new Stack<long?> ();

    protected BinaryReaderBase ()
    {
    }

    public abstract void SetPosition ( long position );
    internal abstract long GetPosition ();
    public abstract int ReadInt32 ();
    public abstract int ReadByteValue ();
    public abstract short ReadShort ();
    public abstract int ReadUShort ();
    public abstract long ReadLong ();
    public abstract int ReadInt ();
    public abstract byte ReadRawByte ();
    public abstract void ReadBytes ( byte[] buffer );

    public virtual void PushPosition ()
    {
        this.positions.Push ( GetPosition () );
    }

    public virtual void PopPosition ()
    {
        long? newPosition = this.positions.Pop ();

        SetPosition ( newPosition.Value );
    }

    public short ReadShortValue ()
    {
        return ReadShort ();
    }

    public int ReadIntValue ()
    {
        return ReadUShort ();
    }

    public double ReadFixedPoint ()
    {
        short xPart = ReadShort ();
        int fraction = ReadUShort ();

        // Signed integer part plus the unsigned second short over 65536; 1 and 32768 give 1.5.
        return xPart + fraction / ( ( 1 << 16 ) * 1.0d );
    }

    /// <summary>
    /// Reads a signed 2.14 number. The top two bits of the first byte form a two's-complement
    /// integer part, and the other 14 bits form a fraction over 16384. Bytes 0x70 0x00 give 1 +
    /// 12288/16384 = 1.75, and bytes 0xC0 0x00 give 3 - 4 = -1.
    /// </summary>
    public double ReadF2Dot14 ()
    {
        int aux0 = ReadByteValue ();
        int aux1 = ReadByteValue () + ( ( aux0 & 63 ) << 8 );
        int majVersion = aux0 >> 6;
        if (majVersion >= 2)
        {
            majVersion -= ( 1 << 2 );
        }
        return majVersion + aux1 / ( ( 1 << 14 ) * 1.0d );
    }

    /// <summary>
    /// Always consumes two bytes, and logs a message only when they are non-zero; reading continues
    /// either way.
    /// </summary>
    public void CheckTerminator ()
    {
        if (ReadShort () != 0)
            Console.Error.WriteLine ( StringTable5.Lookup ( -845038080 ) );
    }

    /// <summary>
    /// Returns false and logs when bit byteNecessary of remainingBytes is set, and true otherwise.
    /// </summary>
    public static bool CheckFlag ( int remainingBytes, int byteNecessary, string data )
    {
        if (TestBit ( remainingBytes, byteNecessary ))
        {
            Console.Error.WriteLine ( StringTable5.Lookup ( -845038048 ) + byteNecessary + StringTable5.Lookup ( -845038020 ) + data + StringTable5.Lookup ( -845037887 ) );
            return false;
        }
        return true;
    }

    /// <summary>
    /// Loads the flags word that IsFlagSet tests. Until this method or MarkBytePosition runs, flags
    /// is zero and every bit tests false.
    /// </summary>
    public virtual void MarkPosition ()
    {
        this.flags = ReadUShort ();
    }

    public virtual void MarkBytePosition ()
    {
        this.flags = ReadByteValue ();
    }

    public virtual bool IsFlagSet ( int value )
    {
        return TestBit ( this.flags, value );
    }

    public static bool TestBit ( int currentValue, int value )
    {
        return ( currentValue & ( 1 << value ) ) > 0;
    }

    /// <summary>
    /// Keeps the closing 0xFFFF as the last element, so the values 3, 7, 0xFFFF yield [3, 7,
    /// 65535].
    /// </summary>
    public virtual int[] ReadUntilTerminator ()
    {
        LinkedList<int?> freetypeData = new LinkedList<int?> ();

        int value = -1;

        do
        {
            value = ReadUShort ();
            freetypeData.AddLast ( value );
        }
        while (value != 0xFFFF);

        int[] returnValue = new int[ freetypeData.Count ];

        var freetypeDataEnumerator = freetypeData.GetEnumerator ();

        int j = 0;
        while (freetypeDataEnumerator.MoveNext ())
        {
            returnValue[ j++ ] = freetypeDataEnumerator.Current.Value;
        }

        return returnValue;
    }

    /// <summary>
    /// Reads i values through ReadUShort, despite the Int32 name.
    /// </summary>
    public virtual int[] ReadInt32Array ( int i )
    {
        int[] freetypeData = new int[ i ];

        for (int j = 0; j < freetypeData.Length; j++)
        {
            freetypeData[ j ] = ReadUShort ();
        }

        return freetypeData;
    }

    public virtual short[] ReadInt16Array ( int i )
    {
        short[] retDataArray = new short[ i ];

        for (int j = 0; j < retDataArray.Length; j++)
        {
            retDataArray[ j ] = ReadShort ();
        }

        return retDataArray;
    }
}
