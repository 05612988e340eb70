/// <summary>
/// Web helper that fetches a string for an address, sends stream content with a WebRequest, and
/// receives an HttpWebResponse into a target stream.
/// </summary>
internal interface IWebResponder {
    string Fetch(string address);
    void Send(System.Net.WebRequest request, System.IO.Stream content);
    void Receive(System.Net.HttpWebResponse response, System.IO.Stream target);
}
