using Aspose.Cells.Internal.Porting;
using System;
using System.IO;
using System.Text;

#if NET5_0_OR_GREATER
using System.Runtime.InteropServices;
#endif

namespace Aspose.Cells.OpenXLSB
{
    /// <summary>
    /// Required features for reading from XLSB file as described here: http://msdn.microsoft.com/en-us/library/cc323144.aspx
    /// </summary>
    abstract class XlsbBinaryReader
    {
        internal static XlsbBinaryReader CreateInstance( byte[] data )
        {
            return new XlsbBinaryReaderByteArray( data );
        }

        internal static XlsbBinaryReader CreateInstance( Stream s )
        {
            return new XlsbBinaryReaderStream( s );
        }

        [JavaThrows(true)]
        internal abstract int Position { get; set; }
        [JavaThrows(true)]
        internal abstract void Close();
        [JavaThrows(true)]
        internal abstract int ReadRecordId();
        [JavaThrows(true)]
        internal abstract void SkipRecordSizeField();
        [JavaThrows(true)]
        internal abstract int ReadRecordSize();
        [JavaThrows(true)]
        internal abstract byte[] ReadBytes( int count );
        [JavaThrows(true)]
        internal abstract int ReadByte();
        [JavaThrows(true)]
        internal abstract int ReadInt16();
        [JavaThrows(true)]
        internal abstract int ReadInt32();
        [JavaThrows(true)]
        internal abstract string ReadString();
        [JavaThrows(true)]
        internal abstract void Seek( int offset );
        [JavaThrows(true)]
        internal abstract byte[] ReadRecordData();
        [JavaThrows(true)]
        internal abstract void SkipRecordData();
        [JavaThrows(true)]
        internal abstract void WriteTo( Stream dest, int size );

        class XlsbBinaryReaderByteArray : XlsbBinaryReader
        {
            readonly byte[] data;
            int position = 0;

            internal XlsbBinaryReaderByteArray( byte[] data )
            {
                this.data = data;
            }

            internal override void Close()
            {
                // nothing here
            }

            internal override int Position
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

            internal override int ReadRecordId()
            {
                int res = data[ position++ ];
                if ( res >= 128 )
                {
                    res &= 0x7F;
                    res |= data[ position++ ] << 7;
                }
                return res;
            }

            internal override void SkipRecordSizeField()
            {
                int b = data[ position++ ];
                if ( b < 128 )
                    return;
                b = data[ position++ ];
                if ( b < 128 )
                    return;
                b = data[ position++ ];
                if ( b < 128 )
                    return;
                position++;
            }

            internal override int ReadRecordSize()
            {
                int ret = data[ position++ ];
                if ( ret < 128 )
                {
                    return ret;
                }

                ret &= 0x7f;
                int b = data[ position++ ];
                if ( b < 128 )
                {
                    ret |= ( b << 7 );
                    return ret;
                }

                ret |= ( ( b & 0x7f ) << 7 );
                b = data[ position++ ];
                if ( b < 128 )
                {
                    ret |= ( b << 14 );
                    return ret;
                }

                ret |= ( ( b & 0x7f ) << 14 );
                b = data[ position++ ];

                ret |= ( ( b & 0x7f ) << 21 );

                return ret;
            }

            internal override byte[] ReadBytes( int count )
            {
                byte[] ret = new byte[ count ];
                Buffer.BlockCopy( data, position, ret, 0, count );
                position += count;
                return ret;
            }

            internal override int ReadByte()
            {
                return data[ position++ ];
            }

            internal override int ReadInt16()
            {
#if NET5_0_OR_GREATER
                int ret = MemoryMarshal.Read<short>( data.AsSpan( position ) );
                position += 2;
                return ret;
#else
                int ret = BitConverter.ToInt16( data, position );
                position += 2;
                return ret;
#endif
            }

            internal override int ReadInt32()
            {
#if NET5_0_OR_GREATER
                int ret = MemoryMarshal.Read<int>( data.AsSpan( position ) );
                position += 4;
                return ret;
#else
                int ret = BitConverter.ToInt32( data, position );
                position += 4;
                return ret;
#endif
            }

            internal override string ReadString()
            {
                // it seems there are some qurik files where the reading of string is too small
                // so it must check to avoid segment fault.
                if ( position + 4 > data.Length )
                {
                    return null;
                }

#if NET5_0_OR_GREATER
                int length = ReadInt32();
#else
                int length = BitConverter.ToInt32( data, position );
                position += 4;
#endif
                if ( length < 0 )
                    return null;
                else if ( length == 0 )
                    return "";

                length <<= 1;

                // it seems there are some qurik files where the reading of string is too small
                // so it must check to avoid segment fault.
                if ( position + length > data.Length )
                {
                    return null;
                }

#if NET5_0_OR_GREATER
                string str = Encoding.Unicode.GetString( data.AsSpan( position, length ) );
#else
                string str = Encoding.Unicode.GetString( data, position, length );
#endif
                position += length;
                return str;
            }

            internal override void Seek( int offset )
            {
                position += offset;
            }

            internal override byte[] ReadRecordData()
            {
                int size = ReadRecordSize();
                return ReadBytes( size );
            }

            internal override void SkipRecordData()
            {
                int size = ReadRecordSize();
                position += size;
            }

            internal override void WriteTo( Stream dest, int size )
            {
#if NET5_0_OR_GREATER
                dest.Write( data.AsSpan(position, size) );
#else
                dest.Write( data, position, size );
#endif
                position += size;
            }
        }

        /// <summary>
        /// Internal reader over stream
        /// </summary>
        class XlsbBinaryReaderStream : XlsbBinaryReader
        {
            readonly bool mSeekable;
            readonly Stream mSource;
            byte[] mBuffer;
            int mEnd;
            int mPos;

            /// <summary>
            /// Creates binary reader from specified stream
            /// </summary>
            /// <param name="s">Stream to read from</param>
            internal XlsbBinaryReaderStream( Stream s )
            {
                mSource = s;
                mSeekable = s.CanSeek;
                // allocate a minimal buffer for reading . it will be resetted when necessary.
                int len = mSeekable ? (int)s.Length : 0;
                mBuffer = new byte[ ( len > 0 && len < 8192 ) ? len : 8192 ];
                mEnd = mBuffer.Length;
                mPos = mEnd;
            }

            /// <summary>
            /// Closes the underlying stream
            /// </summary>
            internal override void Close()
            {
                try
                {
                    mSource.Close();
                }
                catch ( Exception e )
                {
                    PalDebugUtil.Debug( e );
                }
            }

            /// <summary>
            /// Reads id of current record and advances to record data
            /// </summary>
            /// <returns>Record id</returns>
            internal override int ReadRecordId()
            {
                int res = ReadByte();
                if ( res >= 128 )
                {
                    res &= 0x7F;
                    res |= ReadByte() << 7;
                }
                return res;
            }

            internal override void SkipRecordSizeField()
            {
                int b = ReadByte();
                if ( b < 128 )
                    return;
                b = ReadByte();
                if ( b < 128 )
                    return;
                b = ReadByte();
                if ( b < 128 )
                    return;
                b = ReadByte();
            }

            internal override int ReadRecordSize()
            {
                int ret = ReadByte();
                if ( ret < 128 )
                {
                    return ret;
                }

                ret &= 0x7f;
                int b = ReadByte();
                if ( b < 128 )
                {
                    ret |= ( b << 7 );
                    return ret;
                }

                ret |= ( ( b & 0x7f ) << 7 );
                b = ReadByte();
                if ( b < 128 )
                {
                    ret |= ( b << 14 );
                    return ret;
                }

                ret |= ( ( b & 0x7f ) << 14 );
                b = ReadByte();

                ret |= ( ( b & 0x7f ) << 21 );

                return ret;
            }

            internal override byte[] ReadBytes( int count )
            {
                byte[] resData = new byte[ count ];
                if ( count == 0 )
                    return resData;

                if ( mPos + count > mEnd )
                {
                    int len = mEnd - mPos;
                    Array.Copy( mBuffer, mPos, resData, 0, len );
                    count -= len;
                    if ( count > 512 )
                    {
                        // a big block direct reading
                        while ( count > 0 )
                        {
#if NET5_0_OR_GREATER
                            int r = mSource.Read( resData.AsSpan( len, count ) );
#else
                            int r = mSource.Read( resData, len, count );
#endif
                            if ( r <= 0 )
                                break;
                            len += r;
                            count -= r;
                        }
                        mPos = mEnd;
                    }
                    else
                    {
                        mEnd = mSource.Read( mBuffer, 0, mBuffer.Length );
                        Array.Copy( mBuffer, 0, resData, len, count );
                        mPos = count;
                    }
                }
                else
                {
                    Array.Copy( mBuffer, mPos, resData, 0, count );
                    mPos += count;
                }

                return resData;
            }

            internal override int ReadByte()
            {
                if ( mPos >= mEnd )
                {
                    // buffer reloading
                    mEnd = mSource.Read( mBuffer, 0, mBuffer.Length );
                    mPos = 0;
                }

                return mBuffer[ mPos++ ] & 0xFF;
            }

            internal override int ReadInt16()
            {
                if ( mPos >= mEnd )
                {
                    // buffer reloading
                    mEnd = mSource.Read( mBuffer, 0, mBuffer.Length );
                    mPos = 2;
                    return mBuffer[ 0 ] | mBuffer[ 1 ] << 8;
                }

                int i = mBuffer[ mPos++ ];
                if ( mPos < mEnd )
                {
                    return i | mBuffer[ mPos++ ] << 8;
                }

                // buffer reloading
                mEnd = mSource.Read( mBuffer, 0, mBuffer.Length );
                mPos = 1;
                return i | mBuffer[ 0 ] << 8;

            }

            internal override int ReadInt32()
            {
                if ( mPos >= mEnd )
                {
                    // buffer reloading
                    mEnd = mSource.Read( mBuffer, 0, mBuffer.Length );
                    mPos = 4;
                    return mBuffer[ 0 ] | mBuffer[ 1 ] << 8 | mBuffer[ 2 ] << 16 | mBuffer[ 3 ] << 24;
                }

                if ( mPos + 4 <= mEnd )
                {
                    return mBuffer[ mPos++ ] | mBuffer[ mPos++ ] << 8 | mBuffer[ mPos++ ] << 16 | mBuffer[ mPos++ ] << 24;
                }

                int i = mBuffer[ mPos++ ];
                if ( mPos >= mEnd )
                {
                    // buffer reloading
                    mEnd = mSource.Read( mBuffer, 0, mBuffer.Length );
                    mPos = 3;
                    return i | mBuffer[ 0 ] << 8 | mBuffer[ 1 ] << 16 | mBuffer[ 2 ] << 24;
                }

                i |= mBuffer[ mPos++ ] << 8;
                if ( mPos >= mEnd )
                {
                    // buffer reloading
                    mEnd = mSource.Read( mBuffer, 0, mBuffer.Length );
                    mPos = 2;
                    return i | mBuffer[ 0 ] << 16 | mBuffer[ 1 ] << 24;
                }

                i |= mBuffer[ mPos++ ] << 16;
                if ( mPos >= mEnd )
                {
                    // buffer reloading
                    mEnd = mSource.Read( mBuffer, 0, mBuffer.Length );
                    mPos = 1;
                    return i | mBuffer[ 0 ] << 24;
                }

                return i | mBuffer[ mPos++ ] << 24;
            }

            internal override string ReadString()
            {
                int length = ReadInt32();
                if ( length < 0 )
                    return null;
                else if ( length == 0 )
                    return "";

                length <<= 1;
                byte[] _data = ReadBytes( length );
                string str = Encoding.Unicode.GetString( _data, 0, length );
                return str;
            }

            internal override int Position
            {
                get
                {
                    return (int)mSource.Position - mEnd + mPos;
                }
                set
                {
                    int n = value - (int)mSource.Position;
                    if ( n == 0 )
                    {
                        mEnd = mBuffer.Length;
                        mPos = mEnd;
                    }
                    else if ( n < 0 )
                    {
                        if ( n >= -mEnd )
                        {
                            mPos = mEnd + n;
                        }
                        else
                        {
                            if ( mSeekable )
                            {
                                mSource.Position = value;
                                mEnd = mBuffer.Length;
                                mPos = mEnd;
                            }
                            else
                            {
                                throw new CellsException( ExceptionType.UnsupportedStream, "The stream does not supported to Seek backward" );
                            }
                        }
                    }
                    else
                    {
                        if ( mSeekable )
                        {
                            mSource.Position = value;
                            mEnd = mBuffer.Length;
                            mPos = mEnd;
                        }
                        else
                        {
                            while ( true )
                            {
                                int r = mSource.Read( mBuffer, 0, mBuffer.Length );
                                if ( r >= n )
                                {
                                    mEnd = r;
                                    mPos = n;
                                    break;
                                }
                                if ( r == 0 )
                                {// eof of stream
                                    mPos = mBuffer.Length;
                                    mEnd = mPos;
                                    break;
                                }
                                n -= r;
                            }
                        }
                    }
                }
            }

            internal override void Seek( int offset )
            {
                this.Position = this.Position + offset;
            }

            internal override byte[] ReadRecordData()
            {
                int size = ReadRecordSize();
                return ReadBytes( size );
            }

            internal override void SkipRecordData()
            {
                Seek( ReadRecordSize() );
            }

            internal override void WriteTo( Stream dest, int size )
            {
                if ( mPos + size <= mEnd )
                {
#if NET5_0_OR_GREATER
                    dest.Write( mBuffer.AsSpan( mPos, size ) );
#else
                    dest.Write( mBuffer, mPos, size );
#endif
                    mPos += size;
                    return;
                }

                dest.Write( mBuffer, mPos, mEnd - mPos );
                size -= mEnd - mPos;

                while ( true )
                {
                    int r = mSource.Read( mBuffer, 0, mBuffer.Length );
                    if ( r >= size )
                    {
                        dest.Write( mBuffer, 0, size );
                        mEnd = r;
                        mPos = size;
                        break;
                    }

                    if ( r == 0 )
                    {// eof of stream
                        mPos = mBuffer.Length;
                        mEnd = mPos;
                        break;
                    }

                    dest.Write( mBuffer, 0, r );
                    size -= r;
                }
            }
        }
    }
}
