/*
 * Parses QuickTime/MOV atoms from a stream into MovAtom records. Each atom starts with a 4-byte
 * size and a 4-byte type; size 0 means it runs to the end of the stream, and size 1 means a 64-bit
 * size follows. ReadRecords walks the atoms of a byte range in turn, ReadRootRecord parses one
 * header and recurses into container types, and TryPath narrows the range level by level to follow
 * a path of atom names. Load collects the tree and passes it, with the stream, to a MovPackage.
 */
using GalnoRas.Metadata.Formats.Video;
using System.Collections.Generic;
using System.IO;

internal class MovFileReader : RecordStoreBase<MovAtom>, IFileHandler, IBlockSource
{
    /// <summary>
    /// Exposed to the base class through ContainerMovAtomTypes; ReadRootRecord decides nesting with
    /// IsContainerMovAtomType instead.
    /// </summary>
    private List<string> containerMovAtomTypes = new List<string>
    {
        StringTable.GetTagName(-510354593)
    };

    public MovFileReader(Stream stream) : base(stream)
    {
    }

    protected override List<string> ContainerMovAtomTypes => containerMovAtomTypes;

    protected override MovAtom CreateRecord(long offset, long size, string type, bool is64bit)
    {
        return new MovAtom(offset, size, type, is64bit);
    }

    public bool IsThumbnailAvailable()
    {
        return true;
    }

    public MovPackage Load()
    {
        MovAtom[] movAtoms = DetectMetadataAtoms().ToArray();
        return new MovPackage(movAtoms, ActiveStream);
    }

    public void ReverseExif(MovPackage packageX)
    {
    }

    public void ReverseIptc()
    {
    }

    private List<MovAtom> DetectMetadataAtoms()
    {
        return ReadRecords(null, 0, ActiveStream.Length);
    }

    protected MovAtom CreateContainerAtom(long offset, long size, string type, bool is64bit, MovAtom[] subAtoms)
    {
        return new MovAtom(offset, size, type, is64bit, subAtoms);
    }

    private bool IsContainerMovAtomType(string type)
    {
        return type == StringTable.GetTagName(-510298482)
            || type == StringTable.GetTagName(-510290633)
            || type == StringTable.GetTagName(-510354652);
    }

    internal override MovAtom ReadRootRecord()
    {
        long offset = ActiveStream.Position;
        long size = GetConverter().ReadUInt32(ActiveStream, 4);
        if (size == 0)
            size = ActiveStream.Length - offset;

        string type = GetConverter().ReadString(ActiveStream, 4);
        bool is64bit = false;
        // Size 1: the real size is in the 64-bit field after the type, making the header 16 bytes.
        if (size == 1)
        {
            size = GetConverter().ReadInt64(ActiveStream, 8);
            is64bit = true;
        }

        if (IsContainerMovAtomType(type))
        {
            // Children fill the rest of the atom after its header: an atom at 100 with size 500
            // and an 8-byte header has children read from 108 over 492 bytes.
            long dataStart = ActiveStream.Position;
            List<MovAtom> subAtoms = ReadRecords(null, dataStart, offset + size - dataStart);
            return CreateContainerAtom(offset, size, type, is64bit, subAtoms.ToArray());
        }
        else
        {
            return CreateRecord(offset, size, type, is64bit);
        } 

    }

    internal override Stack<MovAtom> TryPath(params string[] atomNames)
    {
        Stack<MovAtom> result = new Stack<MovAtom>();            
        long offset = 0;
        long size = ActiveStream.Length;
        for (int i = 0; i < atomNames.Length; i++)
        {
            // Takes the first atom with this name in the current range, then limits the next
            // search to that atom's data.
            List<MovAtom> atoms = ReadRecords(atomNames[i], offset, size);
            if (atoms.Count == 0)
            {
                // Any missing level yields an empty stack rather than a partial path; on success
                // the deepest atom is on top.
                result.Clear();
                return result;
            }

            MovAtom target = atoms[0];
            result.Push(target);
            offset = GetDataOffset(target);
            size = GetDataLength(target);
        }

        return result;
    }

    internal override List<MovAtom> ReadRecords(string atomName, long offset, long size)
    {
        ActiveStream.Seek(offset, SeekOrigin.Begin);
        List<MovAtom> result = new List<MovAtom>();
        // Eight bytes are held back so that a full size-and-type header fits before maxOffset.
        var maxOffset = offset + size - 4 - 4;
        if (ActiveStream.Length <= maxOffset)
            return result;

        while (ActiveStream.Position < maxOffset)
        {
            MovAtom current = ReadRootRecord();
            // A null or empty name keeps every atom.
            if (string.IsNullOrEmpty(atomName) || current.Type == atomName)
                result.Add(current);

            long nextOffset = current.Offset + current.LongSize;
            // Stops on a non-positive size, which would otherwise reread the same atom forever.
            if (nextOffset <= current.Offset)
                break;

            // Jumps past the payload, and past wherever a container's recursive read left the
            // stream.
            ActiveStream.Seek(nextOffset, SeekOrigin.Begin);
        }

        return result;
    }
}
