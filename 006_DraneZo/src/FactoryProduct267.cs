/*
 * Collects the words of its text that are found in a fixed keyword string.
 */
using System.Collections;

internal sealed class FactoryProduct267 : ResourceBase
{
  public ArrayList Matches = new ArrayList();
  private string keywords = StringTable5.Lookup(-844885181);

  public FactoryProduct267(string text, ActionBase3 owner)
  {
    this.ancq = text;
    this.anco = owner;
    this.ancu = true;
  }

  public override void HandleMessage(ActionBase3 sender)
  {
  }

  public override void Tokenize()
  {
    // Each space-separated word is wrapped on both sides in the same looked-up delimiter before
    // the search, and every passing occurrence is added, so a repeated word appears repeatedly in
    // Matches.
    foreach (string str in StreamCopier.bepo(this.ancq, new char[1]{ ' ' }))
    {
      if (StreamCopier.bequ(this.keywords, StringTable5.Lookup(-844753871) + str + StringTable5.Lookup(-844753871), true))
        this.Matches.Add((object) str);
    }
  }
}
