/*
 * Turns an HTTP response into a typed response object, always filling in the status code, reason
 * phrase and headers even when the body can't be read as JSON.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;

internal static class PagedHttpExtensions
{
    private static async Task<TResponse> ReadResponseAsync<TResponse>(this HttpResponseMessage response, CancellationToken cancelToken)
        where TResponse : BaseResponse, new()
    {
        TResponse result;
        try
        {
            // A null result from deserialising the body is replaced by a new empty response
            // object.
            result = await response.Content.ReadFromJsonAsync<TResponse>((JsonSerializerOptions)null, cancelToken).ConfigureAwait(false) ?? new TResponse();
        }
        catch
        {
            // Any exception, including one from cancellation, leaves an empty response object
            // instead of propagating.
            result = new TResponse();
        }
        // These HTTP details are copied whether or not the body was parsed.
        result.HttpStatusCode = response.StatusCode;
        result.SetReasonPhrase(response.ReasonPhrase);
        result.HttpResponseHeaders = response.Headers;
        return result;
    }
}
