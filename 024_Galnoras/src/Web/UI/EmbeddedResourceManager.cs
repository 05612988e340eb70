/*
 * Serves embedded manifest resources as text or as bytes and keeps each one it loads in a
 * process-wide static dictionary, so a resource name is read from an assembly at most once per
 * cache. The text and binary caches are created lazily and separately, and each is locked around
 * its lookup, load and insert. A name that the calling assembly does not contain yields an empty
 * string or null and is not cached, so it is looked up again on the next call.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Galnoras.Web.UI
{
    public class EmbeddedResourceManager : IEmbeddedResourceManager
    {
        #region Private variable

        /// <summary>
        /// These locks guard only the one-time creation of each dictionary; use of a dictionary is
        /// serialized by locking on the dictionary instance itself.
        /// </summary>
        private static object _textLock = new object();
        private static object _binaryLock = new object();
        private static volatile Dictionary<string, string> _textResources = null;
        private static volatile Dictionary<string, byte[]> _binaryResources = null;

        #endregion

        #region Private properties

        /// <summary>
        /// Double-checked creation: the volatile field lets the unlocked first check see a
        /// dictionary set by another thread, and the second check under the lock keeps two threads
        /// from each creating one.
        /// </summary>
        private static Dictionary<string, string> GetTextCache()
        {
            if (_textResources == null)
            {
                lock(_textLock)
                {
                    if (_textResources == null)
                    {
                        _textResources = new Dictionary<string, string>();
                    }
                }
            }

            return _textResources;
        }

        private static Dictionary<string, byte[]> GetBinaryCache()
        {
            if (_binaryResources == null)
            {
                lock(_binaryLock)
                {
                    if (_binaryResources == null)
                    {
                        _binaryResources = new Dictionary<string, byte[]>();
                    }
                }
            }

            return _binaryResources;
        }

        #endregion

        #region IEmbeddedResourceManager

        /// <summary>
        /// Get embedded resource for application as a string content.
        /// </summary>
        /// <param name="resourceName"> Full qualified name of embedded resource.</param>
        /// <returns> The <see cref="string"/> embedded content (by default it is CSS and JS scripts).</returns>
        public string GetTextResource(string resourceName)
        {
            string str;

            // Locking on the dictionary makes check, load and Add one step, so two callers asking
            // for the same missing name cannot both Add it, which would throw on the duplicate
            // key.
            lock(GetTextCache())
            {
                if (GetTextCache().ContainsKey(resourceName))
                {
                    str = GetTextCache()[resourceName];
                }
                else
                {
                    // GetCallingAssembly yields the assembly of the method that called
                    // GetTextResource, so resources are looked up in the caller's assembly.
                    Assembly assembly = Assembly.GetCallingAssembly();
                    Stream resourceStream = assembly.GetManifestResourceStream(resourceName);
                    if (resourceStream == null)
                    {
                        // Returned without caching, so a missing name costs a manifest lookup on
                        // every call.
                        return string.Empty;
                    }

                    using( StreamReader streamReader = new StreamReader(resourceStream))
                    {
                        str = streamReader.ReadToEnd();
                        GetTextCache().Add(resourceName, str);
                    }
                }
            }

            return str;
        }

        /// <summary>
        /// Get binary array of embedded resource (by default it images, such as PNG, JPG and GIF)
        /// </summary>
        /// <param name="resourceName"> Full qualified name of embedded resource.</param>
        /// <returns> The <see cref="byte"/> embedded content (by default it is PNG, JPG and GIF images).</returns>
        public byte[] GetBinaryResource(string resourceName)
        {
            byte[] bytes;

            lock (GetBinaryCache())
            {
                if (GetBinaryCache().ContainsKey(resourceName))
                {
                    bytes = GetBinaryCache()[resourceName];
                }
                else
                {
                    Assembly callingAssembly = Assembly.GetCallingAssembly();
                    Stream manifestResourceStream = callingAssembly.GetManifestResourceStream(resourceName);
                    if (manifestResourceStream == null)
                    {
                        // Missing binary resources give null, unlike the empty string of the text
                        // method.
                        return null;
                    }

                    using (BinaryReader binaryReader = new BinaryReader(manifestResourceStream))
                    {
                        // The whole stream is read in one call sized from its Length, which the
                        // cast to int limits to int.MaxValue bytes.
                        bytes = binaryReader.ReadBytes((int)manifestResourceStream.Length);
                        GetBinaryCache().Add(resourceName, bytes);
                    }
                }
            }

            return bytes;
        }

        #endregion
    }
}
