/*
 * Parses an EBML stream into a tree of elements. ReadDocument first checks the header and
 * positions the stream. It then reads the leading level-zero elements into Elements until the top
 * group element appears, and finally reads the rest, nesting master elements by the level the
 * element reader reports. Every step shares the stream position and relies on where the previous
 * one stopped. A replay filter is passed to the element reader as its read callback and is told
 * about each master that closes.
 */
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Exceptions;

internal sealed class EbmlTreeReader
{
    private static readonly byte[] Signature;
    private readonly Stream _stream;
    private readonly StreamElementReader _reader;
    private readonly List<MatroskaElement> _elements = new List<MatroskaElement>();
    private readonly ReplayFilter _replayFilter = new ReplayFilter();

    public EbmlTreeReader(Stream stream)
    {
        _stream = stream;
        _reader = new StreamElementReader(stream, new StreamElementReader.ReadElementHandler(_replayFilter.TryWriteCached));
    }

    public List<MatroskaElement> Elements
    {
        get { return _elements; }
    }

    /// <summary>
    /// Compares the first bytes with Signature, skips one byte and inspects the next; on success
    /// the stream is left where element reading should begin.
    /// </summary>
    public bool DetectFormat()
    {
        _stream.Seek(0L, SeekOrigin.Begin);
        var header = new byte[Signature.Length];
        _stream.Read(header, 0, header.Length);
        if (!ArrayHelper.BytesEqual(header, Signature))
        {
            return false;
        }

        _stream.Seek(1L, SeekOrigin.Current);
        var value = _stream.ReadByte();
        if (value == 191)
        {
            _stream.Seek(5L, SeekOrigin.Current);
            return true;
        }

        // Scans forward for byte 66 or 24; reaching the end of the stream, where ReadByte returns
        // -1, fails detection.
        while (value != 66 && value != 24)
        {
            if (value < 0)
            {
                return false;
            }
            value = _stream.ReadByte();
        }

        // Steps back so the matching byte is read again as the start of the next element.
        _stream.Seek(-1L, SeekOrigin.Current);
        return true;
    }

    public EbmlMasterElement ReadDocument()
    {
        if (!DetectFormat())
        {
            return null;
        }

        var root = ReadRoot();
        BuildTree(root);
        return root;
    }

    private void BuildTree(EbmlMasterElement root)
    {
        var stack = new Stack<EbmlMasterElement>();
        stack.Push(root);
        do
        {
            var element = _reader.ReadElement();
            if (element != null)
            {
                var parent = stack.Peek();
                if (element.GetDataType() == ElementDataType.MasterElement)
                {
                    var master = (EbmlMasterElement)element;
                    // The root sits at depth 0, so a stack of root, A, B has depth 2; a master
                    // reporting level 3 nests under B, while level 1 pops B and then A and
                    // attaches to root.
                    var depth = stack.Count - 1;
                    var level = _reader.GetElement().GetLevel();
                    if (level > depth)
                    {
                        stack.Push(master);
                        parent.GetChildren().Add(master);
                    }
                    else
                    {
                        _replayFilter.UpdateEnabled(master, level);
                        do
                        {
                            var closed = stack.Pop();
                            _replayFilter.CollectKeys(closed);
                            depth--;
                        } while (level <= depth);

                        parent = stack.Peek();
                        parent.GetChildren().Add(master);
                        stack.Push(master);
                    }
                }
                else
                {
                    // Non-master elements go to the currently open master, whatever level they
                    // report.
                    parent.GetChildren().Add(element);
                }
            }
        } while (_stream.Position < _stream.Length);
    }

    private EbmlMasterElement ReadRoot()
    {
        _reader.SetParent(TagTables.RootGroup);
        var element = _reader.ReadElement();
        // Each element before the top group must be non-null and at level 0, otherwise loading
        // fails.
        while (_reader.GetElement().GetId() != TagTables.TopGroup.GetId())
        {
            if (element == null || _reader.GetElement().GetLevel() != 0)
            {
                throw new GalnoRasMetadataException(StringTable.GetTagName(-510349416));
            }

            _elements.Add(element);
            element = _reader.ReadElement();
        }

        // Later reads resolve against the top group, and the element that ended the loop is
        // returned cast as a master.
        _reader.SetParent(TagTables.TopGroup);
        return (EbmlMasterElement)element;
    }
}
