/*
 * Downloads a URL's body with a GET request, blocking on the async HttpClient calls and creating a
 * fresh client for each call.
 */
using System;
using System.Net.Http;

#pragma warning disable
internal static class HttpDownloader
{
    internal static byte[] DownloadBytes(string url, int timeout)
    {
        using (HttpClient httpClient = new HttpClient())
        {
            // timeout is in milliseconds; HttpClient rejects zero or negative spans, except -1,
            // which means infinite.
            httpClient.Timeout = TimeSpan.FromMilliseconds(timeout);
            HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, url);
            HttpResponseMessage httpResponseMessage = httpClient.SendAsync(httpRequestMessage).GetAwaiter().GetResult();
            // Non-success status codes throw HttpRequestException here instead of returning the
            // error body.
            httpResponseMessage.EnsureSuccessStatusCode();
            return httpResponseMessage.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
        }
    }
}
#pragma warning restore
