/*
 * Declares what a subscription response carries: its id and its status flags.
 */
namespace BrateZo.RestApiDataContract
{
    interface ISubscriptionResponse
    {
        long Id { get; set; }
        SubscriptionStatus Status { get; set; }
    }
}
