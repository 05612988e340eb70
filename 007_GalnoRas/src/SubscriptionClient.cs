using System.Collections.Generic;

/// <summary>
/// Subscription API client. This is a low level API client implemented according to the API documentation.
/// This client simply makes HTTP requests to the API calls and returns the server response.
/// </summary>
internal sealed class SubscriptionClient
{
    private readonly HttpRequestClient client;

    private readonly string baseUrl;

    public SubscriptionClient(HttpRequestClient requestClient)
    {
        this.client = requestClient;
        // The base URL is read once here. Later configuration changes don't reach this client.
        this.baseUrl = requestClient.GetConfiguration().GetApiUrl();
    }

    /// <summary>
    /// Gets site subscriptions.
    /// </summary>
    /// <param name="status">The subscription status.</param>
    /// <param name="tags">The subscription tags.</param>
    /// <param name="pageNumber">The page number.</param>
    /// <param name="pageSize">Size of the page.</param>
    public UserList GetSubscriptions(string status, List<string> tags, int? pageNumber, int? pageSize, string publicApiKey, string privateApiKey)
    {
        // Each tag becomes "tags=<tag>&", so ["a","b"] gives "tags=a&tags=b&". A null list gives
        // an empty string.
        var tagsQuery = this.BuildTagsQuery(tags);
        // A null page number or size formats as an empty value. Both API keys travel in the query
        // string.
        return (UserList)this.client.GetUserList(string.Format("{0}/subscriptions/site-{1}?status={2}&pageNumber={3}&pageSize={4}&publicApiKey={5}&privateApiKey={6}",
                              this.baseUrl, status, tagsQuery, pageNumber, pageSize, publicApiKey, privateApiKey));
    }

    /// <summary>
    /// Gets a subscription by identifier.
    /// </summary>
    /// <param name="subscriptionId">A subscription identifier.</param>
    public DocumentMarkupState GetSubscription(long subscriptionId)
    {
        // The identifier goes straight into the path. For example, 42 gives
        // "{base}/subscriptions/42".
        return (DocumentMarkupState)this.client.GetMarkupState(string.Format(
                "{0}/subscriptions/{1}",
                    this.baseUrl,
                        subscriptionId));
    }

    private string BuildTagsQuery(List<string> tags)
    {
        var result = string.Empty;
        if (tags != null) tags.ForEach(tag => result += ("tags=" + tag + "&"));
        return result;
    }

    /// <summary>
    /// Adds subscription items.
    /// </summary>
    /// <param name="subscriptionId">The subscription identifier.</param>
    /// <param name="item">Subscription items object.</param>
    public void UpdateItems(long subscriptionId, SubscriptionItemList item)
    {
        // Posts to the same items path that GetItems reads from.
        this.client.PostItems(string.Format(
               "{0}/subscriptions/{1}/items",
                          this.baseUrl,
                          subscriptionId), item);
    }

    /// <summary>
    /// Gets subscription items.
    /// </summary>
    /// <param name="subscriptionId">The subscription identifier.</param>
    public SubscriptionItemList GetItems(long subscriptionId)
    {
        return (SubscriptionItemList)this.client.GetItemList(string.Format(
                 "{0}/subscriptions/{1}/items",
                 this.baseUrl,
                 subscriptionId));
    }
}
