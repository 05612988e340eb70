/// <summary>
/// Splits an ohc text into RecordEntry arrays, with one overload also given a SizeF.
/// </summary>
internal interface ITextFragmenter
{
    RecordEntry[] Fragment(ohc text);
    RecordEntry[] FragmentToSize(ohc text, System.Drawing.SizeF size);
}
