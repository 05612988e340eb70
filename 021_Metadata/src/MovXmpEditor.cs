/*
 * Reads, writes and removes an XMP packet held in a movie file's atom tree, using the atom lookups
 * and edits inherited from MovFileReader. A three-step path of atom types leads to the XMP atom,
 * and FindAtomPath returns the matched atoms as a stack with the deepest atom on top. WriteXmp
 * relocates the top-level atom, deletes any existing XMP atoms, and then either appends to an
 * existing container atom or creates a new container around the packet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Formats.Video;
using GalnoRas.Metadata.Standards.Xmp;

internal sealed class MovXmpEditor : MovFileReader, IPackageHandler
{
    public bool HasXmp()
    {
        return FindXmpAtoms().Count > 0;
    }

    public XmpPacketWrapper ReadXmp()
    {
        Stack<MovAtom> atoms = FindXmpAtoms();
        if (atoms.Count > 0)
        {
            MovAtom atom = atoms.Peek();
            // Rejects a negative size, or one running past the end of the stream, before
            // allocating the buffer.
            long available = ActiveStream().Length - atom.DataOffset;
            if (atom.DataSize < 0 || atom.DataSize > available)
            {
                throw new InvalidFormatException("The atom size exceeds the length of the stream.");
            }

            byte[] data = new byte[atom.DataSize];
            ActiveStream().Seek(atom.DataOffset, SeekOrigin.Begin);
            ActiveStream().Read(data, 0, data.Length);
            XmpPacketReader reader = new XmpPacketReader(data);
            return reader.ReadPacket();
        }

        return null;
    }

    public void WriteXmp(XmpPacketWrapper packet)
    {
        Stack<MovAtom> atoms = FindAtomPath(new string[] { StringTable.GetTagName(-510298482) });
        if (atoms.Count == 0)
        {
            throw new InvalidFormatException(string.Format(StringTable.GetTagName(-510354908), StringTable.GetTagName(-510298482)));
        }

        MovAtom parent = atoms.Peek();
        // Writing is refused with NotSupportedException when the top-level atom holds any child of
        // this type.
        if (ReadRecords(StringTable.GetTagName(-510354940), parent.DataOffset, parent.DataSize).Count > 0)
        {
            throw new NotSupportedException(StringTable.GetTagName(-510354927));
        }

        RelocateRecord(parent);
        RemoveXmpAtoms();

        atoms = FindAtomPath(new string[] { StringTable.GetTagName(-510298482), StringTable.GetTagName(-510355002) });
        if (atoms.Count > 0)
        {
            // When the container already exists, a new XMP atom is appended to it.
            byte[] xmpData = GetConverter().GetBytes(packet.GetXmpRepresentation());
            InsertRecord(StringTable.GetTagName(-510354989), xmpData, atoms, InsertMode.Append);
            return;
        }

        atoms = FindAtomPath(new string[] { StringTable.GetTagName(-510298482) });
        byte[] data = GetConverter().GetBytes(packet.GetXmpRepresentation());
        using (MemoryStream stream = new MemoryStream())
        {
            // The atom's size counts the payload plus 4 bytes for the size and 4 for the type. A
            // 100-byte packet gives 108.
            GetConverter().Write(stream, (uint)(data.Length + 4 + 4));
            GetConverter().Write(stream, StringTable.GetTagName(-510354989));
            GetConverter().Write(stream, data);
            // The hand-built XMP atom becomes the content of a new container atom created under
            // the top-level atom.
            InsertRecord(StringTable.GetTagName(-510355002), stream.ToArray(), atoms, InsertMode.Create);
        }
    }

    public bool TryRemoveXmp()
    {
        Stack<MovAtom> atoms = FindXmpAtoms();
        if (atoms.Count > 0)
        {
            // Popping down to the bottom leaves the outermost atom of the path, which is the atom
            // passed to RelocateRecord.
            while (atoms.Count > 1)
            {
                atoms.Pop();
            }

            MovAtom root = atoms.Peek();
            RelocateRecord(root);
            RemoveXmpAtoms();
            return true;
        }

        return false;
    }

    /// <summary>
    /// For each XMP-typed child, when the container has more than one child, the child is pushed so
    /// it sits on top for RemoveLastRecord. When it is the only child, the container stays on top
    /// instead.
    /// </summary>
    private void RemoveXmpAtoms()
    {
        Stack<MovAtom> atoms = FindAtomPath(new string[] { StringTable.GetTagName(-510298482), StringTable.GetTagName(-510355002) });
        if (atoms.Count > 0)
        {
            MovAtom parent = atoms.Peek();
            List<MovAtom> children = ReadRecords(null, parent.DataOffset, parent.DataSize);
            if (children.Count > 0)
            {
                foreach (MovAtom child in children)
                {
                    if (child.Type == StringTable.GetTagName(-510354989))
                    {
                        if (children.Count > 1)
                        {
                            atoms.Push(child);
                        }

                        RemoveLastRecord(atoms);
                    }
                }
            }
        }
    }

    private Stack<MovAtom> FindXmpAtoms()
    {
        return FindAtomPath(new string[] { StringTable.GetTagName(-510298482), StringTable.GetTagName(-510355002), StringTable.GetTagName(-510354989) });
    }
}
