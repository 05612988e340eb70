/*
 * Decides whether a provider passes the allowed-tag option: with no allowed tags every provider
 * passes; otherwise the provider needs a tag equal to an allowed tag, ignoring case.
 */
using System.Linq;

internal sealed class ArgumentFilter : ArgumentFilterBase
{
    public override bool IsCandidate(ProviderBase3 provider)
    {
        if (GetOptions().GetAllowedTags().Length == 0)
        {
            return true;
        }
        // Once any allowed tag is set, a provider whose tags are null or empty fails at once.
        if (provider.GetTags() == null)
        {
            return false;
        }
        if (provider.GetTags().Length == 0)
        {
            return false;
        }
        return provider.GetTags().Any(tag => GetOptions().GetAllowedTags().Select(allowed => allowed.ToLower()).Contains(tag.ToLower()));
    }
}
