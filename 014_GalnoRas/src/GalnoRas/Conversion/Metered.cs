using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security.Policy;


namespace GalnoRas.Conversion
{
    /// <summary>
    /// Allows to set metering key for the purpose of delivering metering information to GalnoRas.
    /// This information does not contain any customer data, so please call this method at application startup.
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class Metered
    {

        /// <summary>
        /// Sets the metering information public key and private key.
        /// </summary>
        /// <param name="publicKey">Public Key.</param>
        /// <param name="privateKey">Private Key.</param>
        public void SetMeteredKey(string publicKey, string privateKey)
        {
            var args = new object[] { this, publicKey, privateKey };
            ResourceLoader.AcquireLoader().Invoke(ResourceLoader.GetResourceStream(), "", args);
        }

        /// <summary>
        /// Gets consumption quantity. All Metered methods require valid Public and Private keys.
        /// </summary>
        /// <returns>Value that represent convert consumption in MB.</returns>
        public static decimal GetConsumptionQuantity()
        {
            try
            {
                return (decimal)MeteredFactory.GetConsumptionQuantity();
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Gets consumption credit. All Metered methods require valid Public and Private keys.
        /// </summary>
        /// <returns>Representation of 1MB convert consumption.</returns>
        public static decimal GetConsumptionCredit()
        {
            try
            {
                return (decimal)MeteredFactory.GetConsumptionCredit();
            }
            catch (Exception)
            {
                return -1;
            }
        }

        internal static void ReportUsage(long value)
        {
            try
            {
                MeteredFactory.AddConsumption(value);
            }
            catch (Exception)
            {
            }
        }

        internal static void ResetUsage()
        {
            MeteredFactory.StopAddConsumption();
        }

        internal static void ReportUsageTotal(long size)
        {
            try
            {
                MeteredFactory.StartAddConsumption(size);
            }
            catch (Exception)
            {
            }
        }

        private static decimal CalculateConsumptionQuantity(long size)
        {
            try
            {
                return MeteredFactory.CalculateConsumptionQuantity(size);
            }
            catch (Exception)
            {
                return -1; // not available
            }
        }
    }
}
