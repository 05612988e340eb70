/*
 * Sends one bearer-authenticated JSON POST and returns the parsed reply. The constructor stores a
 * token, a relative resource path, a request model, an HttpClient and a cancellation token.
 * SendAsync then sets the base address and authorization header, serializes the model, posts it,
 * and deserializes the body into a ChatCompletion.
 */
using System;
using System.Text;
using System.Threading;

using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;

internal sealed class JsonPostClient
{
    private readonly string _token;
    private readonly string _resourceId;
    private readonly ChatRequest _parameterModel;
    private readonly HttpClient _httpClient;
    private readonly System.Threading.CancellationToken _ct;

    internal JsonPostClient(string token, string resourceId, ChatRequest parameterModel, HttpClient httpClient, System.Threading.CancellationToken ct)
    {
        _token = token;
        _resourceId = resourceId;
        _parameterModel = parameterModel;
        _httpClient = httpClient;
        _ct = ct;
    }

    internal async Task<ChatCompletion> SendAsync()
    {
        // The using block disposes the HttpClient passed in once the request ends, so that client
        // is unusable afterward, even by the caller that supplied it.
        using (_httpClient)
        {
            _httpClient.BaseAddress = new Uri(StringDecoder2.GetString(1580927912));
            _httpClient.DefaultRequestHeaders.Add(StringDecoder2.GetString(1581212472), "Bearer " + _token);

            StringContent content = new StringContent(JsonConvert.SerializeObject(_parameterModel), Encoding.UTF8, StringDecoder2.GetString(1580590620));
            System.Net.Http.HttpResponseMessage response = await _httpClient.PostAsync(_resourceId, content, _ct).ConfigureAwait(false);
            // Only 200 OK counts as success; any other status, including other 2xx codes, throws
            // with the response's reason phrase.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
                throw new HttpRequestException(response.ReasonPhrase);
            return JsonConvert.DeserializeObject<ChatCompletion>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
        }
    }
}
