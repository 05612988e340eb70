/// <summary>
/// Print takes an IPdfDocumentHost, and PrintWith also takes a voj argument.
/// </summary>
internal interface IPrinter
{
    void Print(
        global::IPdfDocumentHost p0);

    void PrintWith(
        global::IPdfDocumentHost p0,
        global::voj p1);
}
