/// <summary>
/// Disposable saver that exposes a random-access writer and text options, and saves with
/// SaveOptions to a file name, to a stream, or with the options alone.
/// </summary>
internal interface IDocumentSaver2 : System.IDisposable

{
	IRandomAccessStream GetWriter();

	ITextContext GetOptions();

	void Save(string fileName, DraneZo.SaveOptions options);

	void Save(System.IO.Stream stream, DraneZo.SaveOptions options);

	void Save(DraneZo.SaveOptions options);

}
