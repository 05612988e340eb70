/*
 * Declares IntegerHolder, a plain mutable box around one int, and NsfMessageExporter.
 * NsfMessageExporter loads an NSF store through DocumentLoader2 and exposes it as an archive whose
 * items come from an EmlMessageEnumerator.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.Options.Convert;
using Aspose.Email.Storage.Nsf;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using Aspose.Email;
using Aspose.Email.Storage.Pst;

internal sealed class IntegerHolder
{
    private int value;
    public IntegerHolder()
    {
    }
    public int Value()
    {
        return value;
    }
    public void SetValue(int value)
    {
        this.value = value;
    }
}
internal sealed partial class NsfMessageExporter : LoadedDocument<Aspose.Email.Storage.Nsf.NotesStorageFacility>, IArchiveDocument
{
    internal NsfMessageExporter(ConvertRequestBuilder builder) : base(builder, new ConverterRegistry())
    {
    }
    internal NsfMessageExporter(ConvertRequestBuilder builder, LoadSettings settings) : base(builder, settings)
    {
    }
    public override void LoadDocument()
    {
        document = DocumentLoader2.LoadNsf(GetSourceStream());
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int GetPageCount2() { return 1; }
    public System.Collections.Generic.IEnumerable<ArchiveEntry2> GetItems()
    {
        // Returns a new enumerator on every call, which receives this exporter through its eyv
        // field.
        return new EmlMessageEnumerator(-2) { eyv = this };
    }
}
