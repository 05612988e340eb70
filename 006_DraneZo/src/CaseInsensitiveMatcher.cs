/*
 * Passes any provider when the owner's fjil list is empty; otherwise only a provider with an alias
 * that equals a list entry, ignoring case.
 */
using System.Linq;

#nullable disable
internal sealed class CaseInsensitiveMatcher : MatchingFilter
{
  public override bool Check(NamedProvider a)
  {
    if (this.GetOwner().fjil().Length == 0)
      return true;
    if (a.GetAliases() == null)
      return false;
    return a.GetAliases().Length != 0 && a.GetAliases().Any<string>(i => this.GetOwner().fjil().Select<string, string>(e => e.ToLower()).Contains<string>(i.ToLower()));
  }
}
