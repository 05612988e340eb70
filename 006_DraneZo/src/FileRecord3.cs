/*
 * A plain data holder for a file's name, path, storage, extension, type, size and leading header
 * bytes; every property except Header stores and returns its value unchanged.
 */
using System;

internal class FileRecord3
{
    private byte[] header;

    private string name;

    private string path;

    private string storage;

    private string extension;

    private string type;

    private long size;

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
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
            path = value;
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
            storage = value;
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
            extension = value;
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
            type = value;
        }
    }

    public byte[] Header
    {
        get
        {
            return header;
        }
        // A value longer than 10 bytes is replaced by a new array of its first 10 bytes, so a
        // 25-byte array keeps bytes 0 through 9. A shorter array or null is stored as given, so it
        // stays shared with the caller.
        set
        {
            byte[] array = new byte[10];
            if (value != null && value.Length > 10)
            {
                Array.ConstrainedCopy(value, 0, array, 0, 10);
                header = array;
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
            size = value;
        }
    }
}
