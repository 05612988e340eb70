/*
 * Sets up licensing. The constructor and both SetLicense overloads pass this instance and their
 * arguments to ResourceLoader2's context, which runs code from its resource stream under a fixed
 * string key, so the actual work happens there. The string overload also passes the calling
 * assembly.
 */
using System;
using System.IO;
using System.Reflection;

namespace Aspose.Font {
    [AutoporterAttribute("This was manually ported some time ago. Keep as is for now.")]
    public class License {
        private bool embedded;
        public License() {
            InitializeLicense();
        }

        [Obsolete]
        public bool Embedded {
            get {
                return embedded;
            }
            set {
                embedded = value;
            }
        }

        /// <summary>
        /// GetCallingAssembly is read inside this method, so wrapping SetLicense in another method
        /// changes which assembly is passed.
        /// </summary>
        public void SetLicense(string licenseName) {
            ResourceLoader2.GetContext().InvokeFromStreamWithContext(ResourceLoader2.GetResourceStream(), "/1iKL-n-5f", new object[] {this, licenseName
                }, null, null, new object[] {Assembly.GetCallingAssembly()});
        }

        public void SetLicense(Stream stream) {
            ResourceLoader2.GetContext().InvokeFromStream(ResourceLoader2.GetResourceStream(), "/1iIn-n-,c", new object[] {this, stream});
        }

        private void InitializeLicense() {
            ResourceLoader2.GetContext().InvokeFromStream(ResourceLoader2.GetResourceStream(), "/1iLM-n-#`", new object[] {this});
        }
    }
}
