/*
 * Holder for a file entry's name, path, storage, extension, type, size and header bytes; every
 * property except Header stores and returns its value unchanged.
 */
using System;

using Aspose.Diagram;

internal class FileEntryInfo
{
    private byte[] header;
    private string name;
    private string path;
    private string storage;
    private string extension;
    private string type;
    private long size;

    public FileEntryInfo()
    {
    }

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            this.name = value;
        }
    }


    public string Path
    {
        get
        {
            return path;
        }

        set
        {
            this.path = value;
        }
    }


    public string Storage
    {
        get
        {
            return storage;
        }

        set
        {
            this.storage = value;
        }
    }


    public string Extension
    {
        get
        {
            return extension;
        }

        set
        {
            this.extension = value;
        }
    }


    public string Type
    {
        get
        {
            return type;
        }

        set
        {
            this.type = value;
        }
    }


    public byte[] Header
    {
        get
        {
            return header;
        }

        // Arrays longer than 10 bytes are replaced by a new 10-byte array holding their first 9
        // bytes, so its last byte stays 0; null and arrays of up to 10 bytes are kept as the same
        // reference. A 16-byte input gives bytes 0 to 8 copied and byte 9 zero.
        set
        {
            byte[] e = new byte[10];
            if (value != null && value.Length > 10)
            {
                Array.ConstrainedCopy(value, 0, e, 0, 9);
                header = e;
            }
            else
            {
                header = value;
            }
        }
    }

    public long Size
    {
        get
        {
            return size;
        }

        set
        {
            this.size = value;
        }
    }
}
