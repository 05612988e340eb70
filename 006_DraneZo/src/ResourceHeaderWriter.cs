/// <summary>
/// The record reports version 4.
/// </summary>
internal sealed class ResourceHeaderWriter : RecordBase
{
	protected override int Version()
	{
		return 4;
	}

	protected override void __nca773d3dabb7000fdab0ee8a(INameValueMap stream)
	{
		// Inner dictionary with two name entries and a number of 16. It sits one level down,
		// inside the wrapper.
		INameValueMap parameters = new ActionDictionary(HostEnvironment.gptz());
		parameters.__nabad2fa1935a3e2ac036b24b(StringTable3.fnyf(-1480556702), new PdfName(StringTable3.fnyf(-1480556782)));
		parameters.__nabad2fa1935a3e2ac036b24b(StringTable3.fnyf(-1480559938), new PdfName(StringTable3.fnyf(-1480559960)));
		parameters.__nabad2fa1935a3e2ac036b24b(StringTable3.fnyf(-1479550841), new CosNumberObject(16.0));
		INameValueMap wrapper = new ActionDictionary(HostEnvironment.gptz());
		wrapper.__nabad2fa1935a3e2ac036b24b(StringTable3.fnyf(-1480556800), parameters);
		stream.__nabad2fa1935a3e2ac036b24b(StringTable3.fnyf(-1480443203), wrapper);
		// Both name values reuse the key under which the wrapper holds the parameters.
		stream.__nabad2fa1935a3e2ac036b24b(StringTable3.fnyf(-1480557982), new PdfName(StringTable3.fnyf(-1480556800)));
		stream.__nabad2fa1935a3e2ac036b24b(StringTable3.fnyf(-1480557969), new PdfName(StringTable3.fnyf(-1480556800)));
		stream.__nabad2fa1935a3e2ac036b24b(StringTable3.fnyf(-1480041120), new CosNumberObject(4.0));
		// This is the same key as the inner 16. The outer dictionary stores 128 under it, and each
		// dictionary keeps its own value.
		stream.__nabad2fa1935a3e2ac036b24b(StringTable3.fnyf(-1479550841), new CosNumberObject(128.0));
	}
}
