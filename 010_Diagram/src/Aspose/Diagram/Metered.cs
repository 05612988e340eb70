using System;
using System.Linq;


#pragma warning disable 1591, 0618
namespace Aspose.Diagram
{
    /// <summary>
    /// Metered API
    /// Used for calling Metered type methods and properties
    /// </summary>
    [ReflectionSkip]
    public class Metered
    {
        /// <summary>
        /// Metered API
        /// Used when metered type license is used
        /// </summary>
        public Metered() { }
        
        /// <summary>
        /// Start metering with a public and private key
        /// </summary>
        /// <param name="publicKey">metered public key</param>
        /// <param name="privateKey">metered private key</param>
        public void SetMeteredKey(string publicKey, string privateKey)
        {
            object[] args = new object[] { this, publicKey, privateKey };
            ResourceLoader.GetInstance().ljp(ResourceLoader.OpenResourceStream(), "DMNn!JqJT/", args);
        }
        /// <summary>
        /// Return the consumption quantity for license metering type
        /// </summary>
        /// <returns>The consumption quantity</returns>
        public static Decimal GetConsumptionQuantity()
        {
            return (decimal) ResourceLoader.GetInstance().ljw(ResourceLoader.OpenResourceStream(), "Aqu%nJqJT7", (object[]) null);
        }
        
        /// <summary>
        /// Return the consumption credit consumed for license in SaaS or metered type
        /// If consumption credit is enabled, using methods will gain corresponding data
        /// the consumption credit will be used from the total consumption credit 
        /// </summary>
        /// <returns>Consumption credit used</returns>
        public static Decimal GetConsumptionCredit()
        {
            return (decimal) ResourceLoader.GetInstance().ljw(ResourceLoader.OpenResourceStream(), "X+u@^JqJT=", (object[]) null);
        }
        
        /// <summary>
        /// Return product name, Metered API is not returned
        /// </summary>
        /// <returns>product name</returns>
        public string GetProductName()
        {
            object[] args = new object[] { this };
            return (string) ResourceLoader.GetInstance().ljw(ResourceLoader.OpenResourceStream(), "m\u54d0\ue7af\u369f5R[X\u0002r\u54d0\ue7af\u369f5R[W\u0002~]]|gaA\04;qgpr2HNF\u0004;feaf{LLFN[JK]d]BQDV>TV_MRQENHO1H[^Z]Nw|}]}m]l|eUS[Zp\\\u000268nox~\u0000\u0003tz~\u007frUKimkj&::\u80dc\uedf8\u9bbd\u003d)$$%$#!&kjo|qqI}bok[km\u0002\u000b5cpp\u0004M\u000cq{}1ejju}Src}\u0004g\u0004qfqwx]qw}\u0001Acvgqr35<07+,mz|uA{mwCKKX][Z\u0002%%4059\u006b\u00125f{u}v\u0095de-/ql}x}z]i|}{oe_qy{sm'900`ghTh;NaTh;CVi;WWe",
                args);
        }
    
        /// <summary>
        /// Return whether the licenses is metered type
        /// </summary>
        /// <returns>true if the license is metered type</returns>
        public static bool IsMeteredLicensed()
        {
            return (bool) ResourceLoader.GetInstance().ljw(ResourceLoader.OpenResourceStream(), "Bnq@qJqJUB", (object[]) null);
        }
    }
}
