/*
 * Registers six service types as transient, each with a factory delegate kept in a static field of
 * ServiceFactories. The first call creates and stores each delegate, and later calls reuse the
 * stored ones. Because the registrations are transient, the container calls the factory on every
 * resolution.
 */
using System;

#nullable disable

internal static partial class PdfServiceExtensions
{
    public static IServiceCollection AddPdfServices(this IServiceCollection services)
    {
        // Each "?? (field = ...)" assigns the delegate only when the field is still null. The pvu
        // factory ignores the provider and returns pvu.edaj.
        services
            .AddTransient<pvu>(ServiceFactories.PvuFactory ?? (ServiceFactories.PvuFactory = k => pvu.edaj))
            .AddTransient<SpecBase>(ServiceFactories.LxmFactory ?? (ServiceFactories.LxmFactory = ServiceFactories.Instance.GetLxm))
            .AddTransient<lnu>(ServiceFactories.LnuFactory ?? (ServiceFactories.LnuFactory = ServiceFactories.Instance.GetLnu))
            .AddTransient<vcw>(ServiceFactories.VcwFactory ?? (ServiceFactories.VcwFactory = ServiceFactories.Instance.GetVcw))
            .AddTransient<ValueSlot>(ServiceFactories.NffFactory ?? (ServiceFactories.NffFactory = ServiceFactories.Instance.GetNff))
            .AddTransient<IScheduler>(ServiceFactories.IcjFactory ?? (ServiceFactories.IcjFactory = ServiceFactories.Instance.GetIcj));
        return services;
    }

    [Serializable]
    private sealed partial class ServiceFactories
    {
        /// <summary>
        /// The single instance whose methods back the cached delegates. GetLxm and GetLnu ignore
        /// the provider and return the static SpecBase.cvuo and lnu.ctzd.
        /// </summary>
        public static readonly PdfServiceExtensions.ServiceFactories Instance = new PdfServiceExtensions.ServiceFactories();
        public static Func<IServiceProvider, pvu> PvuFactory;
        public static Func<IServiceProvider, SpecBase> LxmFactory;
        public static Func<IServiceProvider, lnu> LnuFactory;
        public static Func<IServiceProvider, vcw> VcwFactory;
        public static Func<IServiceProvider, ValueSlot> NffFactory;
        public static Func<IServiceProvider, IScheduler> IcjFactory;

        internal SpecBase GetLxm(IServiceProvider provider) => SpecBase.cvuo;

        internal lnu GetLnu(IServiceProvider provider) => lnu.ctzd;
    }
}
