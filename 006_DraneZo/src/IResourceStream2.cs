/*
 * Disposable resource stream exposing a text reader and a replaceable byte stream, plus a settable
 * name, filter, subtype, key, URL and compression flag.
 */
#pragma warning disable 1591
internal interface IResourceStream2 : System.IDisposable
{
	System.IO.TextReader GetReader();
	System.IO.Stream GetStream();
	void SetStream(System.IO.Stream stream);
	string GetName();
	void SetName(string name);
	string GetFilter();
	void SetFilter(string filter);
	string GetSubtype();
	void SetSubtype(string subtype);
	string GetKey();
	void SetKey(string key);
	string GetUrl();
	void SetUrl(string url);
	bool IsCompressed();
	void SetCompressed(bool compressed);
}
