/// <summary>
/// Static switch whose IsLegacyMode check always reports false.
/// </summary>
internal static class FeatureFlags3
{
 internal static bool IsLegacyMode()
 {
   return false;
 }//end method
}
