/*
 * Webhook events for job start, progress, completion, failure, and completion with errors.
 */
namespace Galnoras.Utils.WebHook
{
    public enum WebHookEventType
    {
        JobStarted = 0,

        JobProgress = 1,

        JobCompleted = 2,

        JobFailed = 3,

        JobCompletedWithErrors = 4
    }
}
