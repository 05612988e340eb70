using System;
using System.IO;
using System.Windows;

namespace PeldeLin
{
    /// <summary>
    /// Shared state of the client: the list icons (ResourceImages.xaml) and the folder that
    /// downloaded documents are saved to for this session.
    /// </summary>
    internal static class Globals
    {
        private static ResourceDictionary moResourceImages;
        private static string msSessionTempFolder;

        /// <summary>The LISTICON* images, keyed as in ResourceImages.xaml.</summary>
        public static ResourceDictionary ResourceImages
        {
            get
            {
                if (moResourceImages == null)
                    moResourceImages = new ResourceDictionary { Source = new Uri("/PeldeLin;component/ResourceImages.xaml", UriKind.Relative) };
                return moResourceImages;
            }
        }

        /// <summary>A folder of its own under the user's temp folder, made on first use.</summary>
        public static string SessionTempFolder
        {
            get
            {
                if (string.IsNullOrEmpty(msSessionTempFolder) || !Directory.Exists(msSessionTempFolder))
                {
                    string sFolder = Path.Combine(Path.GetTempPath(), "PeldeLin", Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(sFolder);
                    msSessionTempFolder = sFolder;
                }
                return msSessionTempFolder;
            }
        }
    }
}
