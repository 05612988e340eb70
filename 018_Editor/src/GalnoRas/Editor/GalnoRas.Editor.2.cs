namespace GalnoRas.Editor
{
    /// <summary>
    /// Metering helper wrapper with helpful methods for reporting to cloud metered API
    /// </summary>
    public class Metered
    {
        /// <summary>
        /// Sets metered key to strings passed as arguments.
        /// </summary>
        /// <param name="publicKey">The public key.</param>
        /// <param name="privateKey">The private key.</param>
        public void SetMeteredKey(string publicKey, string privateKey)
        {
            object[] args = new object[] { this, publicKey, privateKey };
            ResourceProvider.GetCache().bgg(ResourceProvider.GetResourceStream(), "%PUBLIC_KEY%&PRIVATE_KEY%", args);
        }

        /// <summary>
        /// Gets the consumption quantity credit since the last call to GetConsumptionQuantity() method.
        /// </summary>
        /// <returns>The quantity consumption credit.</returns>
        public static decimal GetConsumptionQuantity()
        {
            return (decimal)ResourceProvider.GetCache().hww(ResourceProvider.GetResourceStream(), "V51#dTcg*o", (object[])null);
        }

        /// <summary>
        /// Gets the consumption credit since the last call to GetConsumptionCredit() method.
        /// </summary>
        /// <returns>The consumption credit.</returns>
        public static decimal GetConsumptionCredit()
        {
            return (decimal)ResourceProvider.GetCache().hww(ResourceProvider.GetResourceStream(), "V51#dTcg+'", (object[])null);
        }

        /// <summary>
        /// Initializes static members of the <see cref="Metered"/> class.
        /// </summary>
        static Metered()
        {
            Initialize();
        }

        internal static void SetLimit(long totalPagesOrSlidesOrCellsCount)
        {
            object[] args = new object[] { totalPagesOrSlidesOrCellsCount };
            ResourceProvider.GetCache().bgg(ResourceProvider.GetResourceStream(), "S%C.hvS=Y", args);
        }

        internal static void ClearLimit()
        {
            ResourceProvider.GetCache().bgg(ResourceProvider.GetResourceStream(), "V51#dU\"Q3t", (object[])null);
        }

        internal static void InitializeWithValue(long totalPagesOrSlidesOrCellsCount)
        {
            object[] args = new object[] { totalPagesOrSlidesOrCellsCount };
            ResourceProvider.GetCache().bgg(ResourceProvider.GetResourceStream(), "S=Y! Z&B.Kv W CV R+E", args);
        }

        private static void Initialize()
        {
            ResourceProvider.GetCache().bgg(ResourceProvider.GetResourceStream(), "V51#dU\"uJ;", (object[])null);
        }
    }
}
