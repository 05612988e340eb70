/*
 * Checks a server by sending one HTTP request to the current client host plus a fixed path. The
 * result becomes DisplayOptions that are enabled only for status 200 OK, with one of two labels
 * chosen by that flag.
 */
using System;
using System.Net;

internal sealed class StatusProbe
{
    public DisplayOptions CheckServerStatus()
    {
        DisplayOptions options = new DisplayOptions();
        string url = ClientSettings.GetCurrent().GetHost() + StringDecoder2.DecodeString(1579552047);
        try
        {
            // WebRequest.Create throws for a malformed URL, and that exception is not a
            // WebException, so it propagates.
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Method = StringDecoder2.DecodeString(1580590655);
            HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            try
            {
                options.SetEnabled(httpWebResponse.StatusCode == HttpStatusCode.OK);
                options.SetLabel(options.IsEnabled() ? StringDecoder2.DecodeString(1579552217) : StringDecoder2.DecodeString(1579552048));
            }
            finally
            {
                if (httpWebResponse != null)
                {
                    ((IDisposable)httpWebResponse).Dispose();
                }
            }
        }
        catch (WebException ex)
        {
            // GetResponse throws WebException for error statuses and network failures. A failure
            // with no HTTP response leaves the options disabled.
            HttpWebResponse httpWebResponse = ex.Response as HttpWebResponse;
            bool flag = httpWebResponse != null && httpWebResponse.StatusCode == HttpStatusCode.OK;
            options.SetEnabled(flag);
            options.SetLabel(flag ? StringDecoder2.DecodeString(1579552217) : StringDecoder2.DecodeString(1579552048));
        }
        return options;
    }
}
