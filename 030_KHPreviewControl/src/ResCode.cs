/*
 * Loads strings and images embedded as .resources sets in the executing assembly, finding each set
 * by the assembly's simple name plus a suffix: SQL, Errors, a caller-given resource name, or a
 * culture name. The three string getters look up a template by key and replace two-digit
 * placeholders such as %01 and %02 with caller values. The SQL and error getters also double
 * single quotes in those values. The two image getters remember each identifier in a static
 * dictionary, storing null after a failed load, so a later call returns the stored result without
 * touching the resources again. Failures are caught and cleared through the Visual Basic
 * ProjectData error calls and end as an empty string or null instead of an exception.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Media.Imaging;
using System.Globalization;
using System.Text;

namespace KHPreviewControl
{
#pragma warning disable
    class ResCode
    {

        /// <summary>
        /// WPF images keyed by identifier alone, not by resource set name; a null value records an
        /// earlier failed load or conversion.
        /// </summary>
        private static Dictionary<string, BitmapImage> colPNGBitmapImages = new Dictionary<string, BitmapImage>();

        /// <summary>
        /// GDI images keyed by identifier alone; a null value records an earlier failed lookup, so
        /// GetImage returns null for it without retrying.
        /// </summary>
        private static Dictionary<string, Image> colImages = new Dictionary<string, Image>();

        public ResCode()
        {
        }

        /// <summary>
        /// Reads the template named sIdentifier from the "&lt;Name&gt;.SQL" set and fills its
        /// placeholders. For example, the template "WHERE A='%01' AND B='%02'" with values
        /// ("O'Neil", "x") gives "WHERE A='O''Neil' AND B='x'".
        /// </summary>
        internal static string GetSQLStatement(string sIdentifier, params string[] sValues)
        {
            if (string.IsNullOrEmpty(sIdentifier)) return "";

            string sAssemblyName = "";
            try
            {
                // GetName().ToString() gives the display name "Name, Version=..., Culture=...,
                // PublicKeyToken=..."; cutting at the first comma leaves the simple name that
                // prefixes embedded resource set names.
                sAssemblyName = Assembly.GetExecutingAssembly().GetName().ToString();
                sAssemblyName = sAssemblyName.Substring(0, sAssemblyName.IndexOf(","));
            }
            catch (Exception exc)
            {
                // Setting and then clearing the project error swallows the exception, so the
                // method goes on with whatever name was assigned before the throw.
                ProjectData.SetProjectError(exc);
                ProjectData.ClearProjectError();
            }
            if (string.IsNullOrEmpty(sAssemblyName)) return "";

            ResourceManager oResourceManager;
            try
            {
                // The constructor only records the base name; a missing set shows up later as an
                // exception from GetString, which the next catch turns into "".
                oResourceManager = new ResourceManager(sAssemblyName + ".SQL", Assembly.GetExecutingAssembly());
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                ProjectData.ClearProjectError();
                return "";
            }

            string resourceString;
            try
            {
                resourceString = oResourceManager.GetString(sIdentifier);
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                ProjectData.ClearProjectError();
                return "";
            }

            // GetString returns null when the set exists but has no entry for the key.
            if (resourceString == null) return "";
            int nCount = sValues.Length;
            // Replacement runs from the last value down to the first. A value inserted earlier
            // that itself contains text like "%01" is replaced again by a later pass. With no
            // values the template comes back unchanged.
            for (int index = nCount; index >= 1; index += -1)
            {
                string sValue = sValues[index - 1];
                // Null values are replaced by empty strings, so a null removes its placeholder.
                if (string.IsNullOrEmpty(sValue))
                    sValue = "";
                // Doubling single quotes lets the value sit inside a quoted SQL string literal
                // without ending it.
                sValue = sValue.Replace("'", "''");
                // Builds the two-digit token: index 3 gives "003", whose right two characters are
                // "03", so the token is "%03".
                string sPlaceholderIndex = Strings.Right("00" + index.ToString(), 2);
                resourceString = resourceString.Replace("%" + sPlaceholderIndex, sValue);
            }
            return resourceString;
        }

        /// <summary>
        /// Works exactly as GetSQLStatement but reads from the "&lt;Name&gt;.Errors" set. Quotes in
        /// values are doubled here too, so an apostrophe in a value appears twice in the message.
        /// </summary>
        internal static string GetError(string sIdentifier, params string[] sValues)
        {
            if (string.IsNullOrEmpty(sIdentifier)) return "";
            string sAssemblyName = "";
            try
            {
                sAssemblyName = Assembly.GetExecutingAssembly().GetName().ToString();
                sAssemblyName = sAssemblyName.Substring(0, sAssemblyName.IndexOf(","));
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                ProjectData.ClearProjectError();
            }
            if (string.IsNullOrEmpty(sAssemblyName)) return "";
            ResourceManager oResourceManager;
            try
            {
                oResourceManager = new ResourceManager(sAssemblyName + ".Errors", Assembly.GetExecutingAssembly());
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                ProjectData.ClearProjectError();
                return "";
            }
            string resourceString;
            try
            {
                resourceString = oResourceManager.GetString(sIdentifier);
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                ProjectData.ClearProjectError();
                return "";
            }
            if (resourceString == null) return "";
            int nCount = sValues.Length;

            for (int index = nCount; index >= 1; index += -1)
            {
                string sValue = sValues[index - 1];
                if (string.IsNullOrEmpty(sValue))
                    sValue = "";
                // An input of "it's" therefore shows as "it''s" in the returned text.
                sValue = sValue.Replace("'", "''");
                string sPlaceholderIndex = Strings.Right("00" + index.ToString(), 2);
                resourceString = resourceString.Replace("%" + sPlaceholderIndex, sValue);
            }
            return resourceString;
        }

        /// <summary>
        /// Returns the Bitmap stored under sIdentifier in the "&lt;Name&gt;.&lt;sResource&gt;" set.
        /// The result is cached by identifier only, so asking for the same identifier from another
        /// set returns the first stored result.
        /// </summary>
        internal static Bitmap GetImage(string sIdentifier, string sResource)
        {
            if (string.IsNullOrEmpty(sIdentifier))
            {
                return null;
            }

            // A hit returns the stored entry, which may be null from an earlier failure.
            if (colImages.ContainsKey(sIdentifier))
            {
                return (Bitmap)colImages[sIdentifier];
            }

            string sAssemblyName = "";
            try
            {
                sAssemblyName = Assembly.GetExecutingAssembly().GetName().ToString();
                sAssemblyName = sAssemblyName.Substring(0, sAssemblyName.IndexOf(","));
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                ProjectData.ClearProjectError();
            }
            if (string.IsNullOrEmpty(sAssemblyName))
            {
                // Unlike GetPNGBitmapImage, a missing assembly name is cached here as a null
                // result.
                colImages.Add(sIdentifier, null);
                return null;
            }

            ResourceManager oResourceManager;
            try
            {
                oResourceManager = new ResourceManager(sAssemblyName + "." + sResource, Assembly.GetExecutingAssembly());
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                colImages.Add(sIdentifier, null);
                ProjectData.ClearProjectError();
                return null;
            }
            try
            {
                // GetObject returns null for an absent key, so the cast gives null and null is
                // cached. An object that is not an Image makes the cast throw, and the catch
                // caches null.
                Image resObject = (Image)oResourceManager.GetObject(sIdentifier);
                colImages.Add(sIdentifier, resObject);
                return (Bitmap)resObject;
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                colImages.Add(sIdentifier, null);
                ProjectData.ClearProjectError();
                return null;
            }
        }

        /// <summary>
        /// Reads a GDI Bitmap from "&lt;Name&gt;.&lt;sResource&gt;" and turns it into a frozen WPF
        /// BitmapImage by encoding it as PNG in memory. If reading from the first set throws, it
        /// retries once in the "&lt;Name&gt;.en-IE" set. Results and failures are cached by
        /// identifier.
        /// </summary>
        internal static BitmapImage GetPNGBitmapImage(string sIdentifier, string sResource)
        {
            Bitmap img = null;

            if (string.IsNullOrEmpty(sIdentifier))
            {
                return null;
            }

            if (colPNGBitmapImages.ContainsKey(sIdentifier))
            {
                return colPNGBitmapImages[sIdentifier];
            }

            string sAssemblyName = "";
            try
            {
                sAssemblyName = Assembly.GetExecutingAssembly().GetName().ToString();
                sAssemblyName = sAssemblyName.Substring(0, sAssemblyName.IndexOf(","));
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                ProjectData.ClearProjectError();
            }
            if (string.IsNullOrEmpty(sAssemblyName))
            {
                // Here an empty name returns null without caching, so the next call tries again.
                return null;
            }

            ResourceManager rm;
            try
            {
                rm = new ResourceManager(sAssemblyName + "." + sResource, Assembly.GetExecutingAssembly());
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                // With rm null, GetObject below throws and control moves to the en-IE fallback.
                rm = null;
                ProjectData.ClearProjectError();
            }
            try
            {
                // An absent key returns null without throwing, so the fallback is skipped and null
                // is cached at the end.
                img = (Bitmap)rm.GetObject(sIdentifier);
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                try
                {
                    rm = new ResourceManager(sAssemblyName + ".en-IE", Assembly.GetExecutingAssembly());
                }
                catch (Exception exc2)
                {
                    ProjectData.SetProjectError(exc2);
                    colPNGBitmapImages.Add(sIdentifier, null);
                    ProjectData.ClearProjectError();
                    return null;
                }
                try
                {
                    img = (Bitmap)rm.GetObject(sIdentifier);
                }
                catch (Exception exc3)
                {
                    ProjectData.SetProjectError(exc3);
                    colPNGBitmapImages.Add(sIdentifier, null);
                    ProjectData.ClearProjectError();
                    return null;
                }
                ProjectData.ClearProjectError();
            }

            // No bitmap means null is cached below.
            if (img != null)
            {
                MemoryStream memoryStream = null;
                try
                {
                    memoryStream = new MemoryStream();
                    // If encoding fails, the stream is dropped and set to null, which skips the
                    // conversion so that null is cached.
                    img.Save(memoryStream, ImageFormat.Png);
                }
                catch (Exception exc)
                {
                    ProjectData.SetProjectError(exc);
                    try
                    {
                        memoryStream.Dispose();
                    }
                    catch (Exception exc2)
                    {
                        ProjectData.SetProjectError(exc2);
                        ProjectData.ClearProjectError();
                    }
                    try
                    {
                        memoryStream = null;
                    }
                    catch (Exception exc2)
                    {
                        ProjectData.SetProjectError(exc2);
                        ProjectData.ClearProjectError();
                    }
                    ProjectData.ClearProjectError();
                }
                // The GDI bitmap is no longer needed here: the PNG bytes, if any, are in
                // memoryStream.
                img.Dispose();
                img = null;

                if (memoryStream != null)
                {
                    BitmapImage bi3 = null;
                    try
                    {
                        bi3 = new BitmapImage();
                        bi3.BeginInit();
                        // After Save the original stream's position is at its end, so the bytes
                        // are copied into a new stream that starts at zero for the decoder.
                        bi3.StreamSource = new MemoryStream(memoryStream.ToArray());
                        bi3.EndInit();

                        try
                        {
                            // Freezing makes the image read-only, so the cached instance can be
                            // used from other threads.
                            if (bi3.CanFreeze) bi3.Freeze();
                        }
                        catch (Exception exc)
                        {
                            ProjectData.SetProjectError(exc);
                            ProjectData.ClearProjectError();
                        }
                        try
                        {
                            // The source stream is released once its bytes have been copied.
                            memoryStream.Close();
                        }
                        catch (Exception exc)
                        {
                            ProjectData.SetProjectError(exc);
                            ProjectData.ClearProjectError();
                        }
                        try
                        {
                            memoryStream.Dispose();
                        }
                        catch (Exception exc)
                        {
                            ProjectData.SetProjectError(exc);
                            ProjectData.ClearProjectError();
                        }
                        memoryStream = null;
                    }
                    catch (Exception exc)
                    {
                        // After a decode failure the streams are released and bi3 is set to null,
                        // so the cache entry written below is null.
                        ProjectData.SetProjectError(exc);
                        if (memoryStream != null)
                        {
                            try
                            {
                                memoryStream.Close();
                            }
                            catch (Exception exc2)
                            {
                                ProjectData.SetProjectError(exc2);
                                ProjectData.ClearProjectError();
                            }
                            try
                            {
                                memoryStream.Dispose();
                            }
                            catch (Exception exc2)
                            {
                                ProjectData.SetProjectError(exc2);
                                ProjectData.ClearProjectError();
                            }
                            memoryStream = null;
                        }
                        if (bi3 != null)
                        {
                            try
                            {
                                bi3.EndInit();
                            }
                            catch (Exception exc2)
                            {
                                ProjectData.SetProjectError(exc2);
                                ProjectData.ClearProjectError();
                            }
                            try
                            {
                                if (bi3.CanFreeze) bi3.Freeze();
                            }
                            catch (Exception exc2)
                            {
                                ProjectData.SetProjectError(exc2);
                                ProjectData.ClearProjectError();
                            }
                            try
                            {
                                bi3 = null;
                            }
                            catch (Exception exc2)
                            {
                                ProjectData.SetProjectError(exc2);
                                colPNGBitmapImages.Add(sIdentifier, null);
                                ProjectData.ClearProjectError();
                                return null;
                            }
                        }
                        ProjectData.ClearProjectError();
                    }

                    // Stores the converted image, or null after a failed conversion, so later
                    // calls for this identifier skip the work.
                    colPNGBitmapImages.Add(sIdentifier, bi3);
                    return bi3;
                }
            }
            colPNGBitmapImages.Add(sIdentifier, null);
            return null;
        }

        /// <summary>
        /// Reads text from the set named after the current culture, for example
        /// "&lt;Name&gt;.de-DE" for German (Germany). If the lookup throws, it reads
        /// "&lt;Name&gt;.en-IE" instead. Unlike the SQL and error getters, quotes in values are
        /// left unchanged.
        /// </summary>
        public static string GetResourceString(string sIdentifier, params string[] sValues)
        {
            if (string.IsNullOrEmpty(sIdentifier)) return "";

            string sAssemblyName = "";
            try
            {
                sAssemblyName = Assembly.GetExecutingAssembly().GetName().ToString();
                sAssemblyName = sAssemblyName.Substring(0, sAssemblyName.IndexOf(","));
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                ProjectData.ClearProjectError();
            }
            if (string.IsNullOrEmpty(sAssemblyName)) return "";

            ResourceManager oResourceManager;
            try
            {
                // The constructor rarely throws. Most fallbacks happen when GetString below cannot
                // find the culture's set.
                oResourceManager = new ResourceManager(sAssemblyName + "." + CultureInfo.CurrentCulture.Name, Assembly.GetExecutingAssembly());
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                try
                {
                    oResourceManager = new ResourceManager(sAssemblyName + ".en-IE", Assembly.GetExecutingAssembly());
                }
                catch (Exception exc2)
                {
                    ProjectData.SetProjectError(exc2);
                    ProjectData.ClearProjectError();
                    return "";
                }
                ProjectData.ClearProjectError();
            }
            string resourceString;
            try
            {
                resourceString = oResourceManager.GetString(sIdentifier);
            }
            catch (Exception exc)
            {
                ProjectData.SetProjectError(exc);
                try
                {
                    // Retries the same key in the en-IE set; any failure there returns "".
                    oResourceManager = new ResourceManager(sAssemblyName + ".en-IE", Assembly.GetExecutingAssembly());
                    try
                    {
                        resourceString = oResourceManager.GetString(sIdentifier);
                    }
                    catch (Exception exc2)
                    {
                        ProjectData.SetProjectError(exc2);
                        ProjectData.ClearProjectError();
                        return "";
                    }
                }
                catch (Exception exc2)
                {
                    ProjectData.SetProjectError(exc2);
                    ProjectData.ClearProjectError();
                    return "";
                }
                ProjectData.ClearProjectError();
            }

            // A key missing from an existing set returns null here, with no en-IE retry, and gives
            // "".
            if (resourceString == null) return "";
            int nCount = sValues.Length;
            for (int index = nCount; index >= 1; index += -1)
            {
                string sValue = sValues[index - 1];
                if (string.IsNullOrEmpty(sValue))
                    sValue = "";
                // Same two-digit tokens as in the other getters: index 12 gives "%12".
                string sPlaceholderIndex = Strings.Right("00" + index.ToString(), 2);
                resourceString = resourceString.Replace("%" + sPlaceholderIndex, sValue);
            }
            return resourceString;
        }
    }
#pragma warning restore
}
