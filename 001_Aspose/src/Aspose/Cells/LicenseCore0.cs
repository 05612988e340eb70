/*
 * Implements ILicenseCore by handing the license stream to a new LicenseCore on every call and
 * returning its integer result unchanged.
 */
using System.IO;

namespace Aspose.Cells
{ 
    #region LicenseCore0 Class
    [System.Reflection.Obfuscation(Feature = "Apply to member * when method or constructor: virtualization", Exclude = false)]
    internal class LicenseCore0 : ILicenseCore
    {
        [System.Reflection.Obfuscation(Feature = "virtualization", Exclude = false)]
        public int SetLicenseCore(System.IO.Stream stream)
        {
            LicenseCore licenseCore = new LicenseCore();
            return licenseCore.SetLicenseCore(stream);
        }
    }
    #endregion
}
