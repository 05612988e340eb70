using System;
using GalnoRas.Watermark.Common;
namespace GalnoRas.Watermark
{
    /// <summary>
    /// <para>
    /// Provides APIs for the metered license mechanism to 
    /// track the number of consumed credits.
    /// You use consumption credits to acquire capacity 
    /// </para>
    /// <para>
    /// for your account.
    /// </para>
    /// </summary>
    /// 
    /// <example>
    /// The example demonstrates how to track the 
    /// number of consumed credits. GalnoRas.Watermark removes evaluation 
    /// limitations if at least 1 credit is consumed.
    /// <code language="cshtml"><![CDATA[
    /// 
    /// using GalnoRas.Watermark;
    /// 
    /// public class Main {
    ///    public static void Run() {
    ///       Metered metered = new Metered();
    /// 
    ///       // Set metered public and private keys.
    ///       metered.SetMeteredKey("***", "***");
    /// 
    ///       // Document watermarking logic. At least 1 credit will be consumed and you will get the 
    ///       // processing results without evaluation limitations of GalnoRas.Watermark.
    /// 
    ///       // Retrieving the number of consumed credits.
    ///       decimal consumedCreditCount = Metered.GetConsumptionQuantity();
    /// 
    ///       // Retrieving the amount of consumed credits.
    ///       long consumedCreditAmount = Metered.GetConsumptionCredit();
    ///    }
    /// }
    /// 
    /// ]]></code>
    /// </example>
    public class Metered
    {
        /// <summary>
        /// Instantiates <see cref="Metered"/> class.
        /// </summary>
        public Metered()
        {
            // Every construction installs a new DefaultProvider through the static
            // MediaTypeInfo.SetProvider. This is process-wide state, not per-instance state.
            MediaTypeInfo.SetProvider(new DefaultProvider());
        }

        /// <summary>
        /// <para>
        /// Sets metered public and private keys.
        /// </para>
        /// <para>
        /// You must call this method before the metered license keys will be uploaded to Aspose Cloud.
        /// </para>
        /// </summary>
        /// <param name="publicKey">Metered license public key.</param>
        /// <param name="privateKey">Metered license private key.</param>
        /// 
        /// <exception
        /// cref=" System.ArgumentNullException">Thrown once <paramref name="publicKey"/> is null or <paramref name="privateKey"/>is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">Thrown once <paramref name="publicKey"/> is invalid or <paramref name="privateKey"/> is invalid.
        /// </exception>
        public void SetMeteredKey(string publicKey, string privateKey)
        {
            IlMethodResolver resolver = LicenseContext.GetResolver();
            // The target is resolved by the string key and invoked with this instance and both
            // keys as arguments. The key must match exactly.
            resolver.Invoke(LicenseContext.GetMethodStream(), "p\\+9f!V5dM", new object[] { this, publicKey, privateKey });
        }

        /// <summary>
        /// Gets the amount of credits used in the metered processing operation.
        /// </summary>
        /// <returns>Returns the amount of credits used in the metered processing operation.</returns>
        /// <remarks>
        /// <para>
        /// This method doesn't make network call to check the current quantity at the server.
        /// </para>
        /// </remarks>
        public static decimal GetConsumptionQuantity()
        {
            // No arguments are passed. The result is unboxed to decimal, so the invoked method
            // must return a boxed decimal or the cast throws InvalidCastException.
            return (decimal) LicenseContext.GetResolver().InvokeWithResult(LicenseContext.GetMethodStream(), "p\\+8n!V5dM", null);
        }

        /// <summary>
        /// Gets the size of metered processing in credits.
        /// </summary>
        /// <returns>Returns the size of metered processing in credits.</returns>
        /// <remarks>
        /// <para>
        /// This method doesn't make network call to check the current consumption credit at the server.
        /// </para>
        /// </remarks>
        public static long GetConsumptionCredit()
        {
            // Unboxing requires an exact boxed long here, unlike the decimal result above; any
            // other boxed type makes the cast throw.
            return (long) LicenseContext.GetResolver().InvokeWithResult(LicenseContext.GetMethodStream(), "p\\+7^!V5dM", null);
        }
    }
}
