/// <summary>
/// Stream-based session with Open, Close and IsOpen, settable options, culture and ILocation
/// filter, adding and removing stz items, and overloaded Write.
/// </summary>
internal interface IFileSession
{
    string GetFileName();
		void Open(System.IO.Stream stream);
    void Close();
    jkt GetState();
		void SetOptions(voj options);
    bool IsOpen();
		void SetCulture(System.Globalization.CultureInfo culture);
		void SetFilter(ILocation location);
		void AddItem(stz item);
		void Write(zso entry);
		void Write(bag entry);
		void RemoveItem(stz item);
}
