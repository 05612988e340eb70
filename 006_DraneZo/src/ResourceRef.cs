/*
 * Names a resource by one string, which is also its only alias. The handler passed in later
 * becomes its target.
 */
using System.Collections.Generic;

internal sealed class ResourceRef : gvl, IResourceTarget
{
    private string name;
    private string[] aliases;
    private Handler3 target;

    public ResourceRef(string ngroupName)
    {
      this.name = ngroupName;
      this.aliases = new string[1] { ngroupName };
    }

    public string GetName() => this.name;

    public string[] GetAliases() => this.aliases;

    public Handler3 GetTarget() => this.target;

    public bool __n762fb6f7cb02771dabad7910() => true;

    public void __n12733b1dc6ecceb0a944e780(
    string key,
    List<Handler3> handlers)
    {
      // Keeps only the first handler; an empty list throws ArgumentOutOfRangeException from the
      // List indexer, and key is ignored.
      this.target = handlers[0];
    }

    public override string GetDisplayName() => StringTable5.Lookup(-843597009);
}
