/*
 * Sends a typed webhook event with dynamic data to a callback URL.
 */
namespace Galnoras.Utils.WebHook
{
    public interface IWebHookNotifier
    {
        void WebHookNotify(string callbackUrl, string sourceId, WebHookEventType eventType, dynamic data);
    }
}
