/// <summary>
/// Array holder that also yields a PdfImage payload.
/// </summary>
internal interface IEnvelope : IArrayHolder {
    PdfImage GetPayload();
}
