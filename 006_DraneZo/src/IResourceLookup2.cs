/// <summary>
/// Finds a vzs resource by category and name, or lists all resources.
/// </summary>
internal interface IResourceLookup2
{
  vzs FindResource(string category, string name);
  System.Collections.Generic.IList<vzs> GetResources();
}
