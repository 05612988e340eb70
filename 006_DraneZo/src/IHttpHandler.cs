/// <summary>
/// Fetches a string for a string argument; Send pairs a WebRequest with a Stream, and Receive pairs
/// an HttpWebResponse with one.
/// </summary>
internal interface IHttpHandler
{string Fetch(string p0);
	void Send(System.Net.WebRequest p0, System.IO.Stream p1);
	void Receive(System.Net.HttpWebResponse p0, System.IO.Stream p1);
}
