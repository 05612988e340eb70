internal sealed partial class StatusCatalog : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2
{
    public sealed class StatusItem : CodeEnumBase
    {
        /// <summary>
        /// Starts from an empty option array. When b is true, which is the default, it adds one pkl
        /// option built from two looked-up strings; baoe runs in both cases afterwards.
        /// </summary>
        private StatusItem(string a, bool b = true) : base(a, new CommandOption[0])
        {
            if (b)
            {
                baod(new CommandOption[]{ new pkl(
                    ResourceLookup.etmo(487780145), 
                    new wac(ResourceLookup.etmo(487780142))) }
                );
            }
            baoe();
        }

        /// <summary>
        /// Mode1 and Mode5 pass false and so have no pkl option; Mode2 to Mode4 use the default and
        /// get it.
        /// </summary>
        public static StatusCatalog.StatusItem Mode1 = new StatusCatalog.StatusItem(ResourceLookup.etmo(487780273), false);
        public static StatusCatalog.StatusItem Mode2 = new StatusCatalog.StatusItem(ResourceLookup.etmo(487780263));
        public static StatusCatalog.StatusItem Mode3 = new StatusCatalog.StatusItem(ResourceLookup.etmo(487780187));
        public static StatusCatalog.StatusItem Mode4 = new StatusCatalog.StatusItem(ResourceLookup.etmo(487780175));
        public static StatusCatalog.StatusItem Mode5 = new StatusCatalog.StatusItem(ResourceLookup.etmo(487780194), false);
    }
}
