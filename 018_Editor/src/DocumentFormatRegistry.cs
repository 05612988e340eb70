/*
 * Registers an instance tied to Aspose.Note.Document through EncodedInstanceBase and supplies the
 * key values that base class asks for.
 */
using Aspose.Note;
using System.Collections.Generic;
using System.Linq;

internal sealed class DocumentFormatRegistry : EncodedInstanceBase<DocumentFormatRegistry>
{
    public DocumentFormatRegistry()
    {
        this.InitializeInstance<Aspose.Note.Document>();
    }

    /// <summary>
    /// Returns four longs, each the sum of one consecutive pair from the eight-entry array.
    /// </summary>
    protected override long[] GetKeyValues()
    {
        List<long> _keyFragments = new List<long>();
        long[] _keyFragment = { 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L };

        _keyFragments.Add(_keyFragment[0] + _keyFragment[1]);
        _keyFragments.Add(_keyFragment[2] + _keyFragment[3]);
        _keyFragments.Add(_keyFragment[4] + _keyFragment[5]);
        _keyFragments.Add(_keyFragment[6] + _keyFragment[7]);

        return _keyFragments.ToArray();
    }
}
