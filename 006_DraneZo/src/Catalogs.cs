internal static class Catalogs
{
    /// <summary>
    /// Each getter passes straight to one ProfileSets method, so the order of the sets here is the
    /// only mapping between them.
    /// </summary>
    internal static class CatalogSets
    {
        public static IIdentityProvider[] GetFirstSet()
        {
            return ProfileSets.GetShortSet();
        }

        public static IIdentityProvider[] GetSecondSet()
        {
            return ProfileSets.GetCompactSet();
        }

        public static IIdentityProvider[] GetThirdSet()
        {
            return ProfileSets.GetFullSet();
        }

        public static IIdentityProvider[] GetFourthSet()
        {
            return ProfileSets.GetBasicSet();
        }

        public static IIdentityProvider[] GetFifthSet()
        {
            return ProfileSets.GetMinimalSet();
        }

        public static IIdentityProvider[] GetSixthSet()
        {
            return ProfileSets.GetReducedSet();
        }
    }
}
