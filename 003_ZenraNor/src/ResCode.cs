/*
 * Looks up a localized string by key and fills in its numbered placeholders. It derives the
 * assembly's simple name and opens a ResourceManager for that name plus the current culture name.
 * If a lookup throws, it falls back to the en-IE set. An empty key, a missing key or any failure
 * yields "" rather than an exception. Arguments replace %01, %02 and so on by position.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace ZenraNor
{
    internal class ResCode
    {
        internal static string GetResourceString(string sIdentifier, params string[] sValues)
        {
            if (string.IsNullOrEmpty(sIdentifier)) return "";

            string sThisAssembly = "";
            try
            {
                sThisAssembly = Assembly.GetExecutingAssembly().GetName().ToString();
                // GetName().ToString() has the form "Name, Version=..., Culture=...,
                // PublicKeyToken=...", so cutting at the first comma leaves the simple name.
                sThisAssembly = sThisAssembly.Substring(0, sThisAssembly.IndexOf(","));
            }
            catch (Exception)
            {
            }

            if (string.IsNullOrEmpty(sThisAssembly)) return "";

            ResourceManager rResourceManager;

            try
            {
                // The base name becomes, for example, "<assembly>.fr-FR". Under the invariant
                // culture, Name is "" and the base name ends with a dot.
                rResourceManager = new ResourceManager(sThisAssembly + "." + CultureInfo.CurrentCulture.Name, Assembly.GetExecutingAssembly());
            }
            catch (Exception)
            {
                try
                {
                    rResourceManager = new ResourceManager(sThisAssembly + ".en-IE", Assembly.GetExecutingAssembly());
                }
                catch (Exception)
                {
                    return "";
                }
            }

            string sString;

            try
            {
                // If no matching resource set exists, GetString throws and the lookup retries
                // against en-IE. A key missing from an existing set returns null instead and
                // becomes "" below.
                sString = rResourceManager.GetString(sIdentifier);
            }
            catch (Exception)
            {
                try
                {
                    rResourceManager = new ResourceManager(sThisAssembly + ".en-IE", Assembly.GetExecutingAssembly());
                    try
                    {
                        sString = rResourceManager.GetString(sIdentifier);
                    }
                    catch (Exception)
                    {
                        return "";
                    }
                }
                catch (Exception)
                {
                    return "";
                }
            }

            if (sString == null) return "";

            int iIndex, I;
            iIndex = sValues.Length;
            // The loop counts down. For "%02 then %01" with arguments {"a","b"}, I=2 puts "b" in
            // place of %02 and then I=1 puts "a" in place of %01, giving "b then a". Only the last
            // two digits are kept, so a 100th argument would target "%00".
            for (I = iIndex; I >= 1; I--)
            {
                string sValue = sValues[I - 1];
                if (string.IsNullOrEmpty(sValue)) sValue = "";
                string sNum = "00" + I.ToString();
                sNum = sNum.Substring(sNum.Length - 2);
                sString = sString.Replace("%" + sNum, sValue);
            }
            return sString;
        }
    }
}
