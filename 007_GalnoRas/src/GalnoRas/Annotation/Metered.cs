using System;

namespace GalnoRas.Annotation
{
    /// <summary>
    /// Class Metered
    /// </summary>
    public class Metered
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Metered" /> class.
        /// </summary>
        public Metered()
        { }

        /// <summary>
        /// Sets the metered key.
        /// </summary>
        /// <param name="publicKey">The public key.</param>
        /// <param name="privateKey">The private key.</param>
        /// <exception cref="System.ArgumentNullException">
        /// publicKey
        /// or
        /// privateKey
        /// </exception>
        /// <exception cref="System.InvalidOperationException">Authentication failed.</exception>
        public void SetMeteredKey(string publicKey, string privateKey)
        {
            // Null and empty keys are both rejected with ArgumentNullException. The public key is
            // checked first, so it is reported when both are missing.
            if (publicKey == null || privateKey == null || publicKey.Length == 0 || privateKey.Length == 0)
            {
                if (publicKey == null || publicKey.Length == 0)
                {
                    throw new ArgumentNullException("publicKey");
                }
                if (privateKey == null || privateKey.Length == 0)
                {
                    throw new ArgumentNullException("privateKey");
                }
            }
            var meteredLicense = new MeteredLicense();
            bool isSuccessful = meteredLicense.TryActivate(publicKey, privateKey);

            if (!isSuccessful)
            {
                // Activation failure surfaces as an exception rather than a return value, and the
                // default license data is then not applied.
                throw new InvalidOperationException("Authentication failed.");
            }

            // The default license data is applied only after activation succeeds.
            var license = new License();
            license.LoadDefaultLicense();
        }


        /// <summary>
        /// Gets the consumption quantity of the number of files processed + number of credits used.
        /// </summary>
        /// <returns>Decimal</returns>
        public static decimal GetConsumptionQuantity()
        {
            return MeteredLicense.GetInstance().GetRemainingQuantity();
        }
    }
}
