/// <summary>
/// Holds signature bytes, with getters for timestamp and certificate information.
/// </summary>
internal interface ISignatureData
{
	byte[] GetData();
	void SetData(byte[] data);
	PdfObjectKind GetTimestamp();
	IStreamObject GetCertificateInfo();
}
