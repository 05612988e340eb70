/*
 * Keeps OAuth2 access and refresh tokens in a JSON cache file beside the configuration file, keyed
 * by a user, client and protocol string. Tokens are encrypted with ConfigInfo.EncryptPassword
 * before they are written and decrypted on read, so the file and the in-memory copy in
 * _oAuth2CachedTokenInfo hold only encrypted values. Every public operation holds a named
 * machine-wide mutex while it touches the file, so separate processes take turns.
 * CacheFileLoadDateTime records the file's last write time as of the last load or write, which
 * lets GetCachedTokenInfo skip reloading when nothing has changed. LoadTokenCacheIfAny creates the
 * mutex, and the other operations wait on it directly, so it has to be called first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.Security;
using Newtonsoft.Json;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public static class OAuth2TokenCacheHelper
    {
        /// <summary>
        /// Written into FileFormatInfo of newly created cache files.
        /// </summary>
        private static readonly string _cacheFileFormat = "100";
        private static readonly string _oAuth2TTokenCacheFileName = "OAuth2TokenCache.cache";
        /// <summary>
        /// In-memory copy of the file; null until a load succeeds, and set back to null when the
        /// file had to be created.
        /// </summary>
        private static OAuth2CachedTokenInfo _oAuth2CachedTokenInfo;

        private static Logger _logger = Logger.GetLoggerInstance(typeof(OAuth2TokenCacheHelper));
        /// <summary>
        /// Created on the first LoadTokenCacheIfAny call and kept afterwards.
        /// </summary>
        private static Mutex _tokenCacheMutex = null;

        /// <summary>
        /// Last write time of the cache file, in UTC, as of the most recent load or write by this
        /// process.
        /// </summary>
        public static DateTime CacheFileLoadDateTime { get; set; }

        private static void InitializeOAuth2TokenCacheMutex()
        {
            if(_tokenCacheMutex != null)
            {
                return;
            }

            // The allow rule for the everyone SID lets processes under any account open the same
            // mutex, and the Global\ prefix makes the name visible across sessions.
            var securityIdentifier = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            var allowEveryoneRule = new MutexAccessRule(securityIdentifier, MutexRights.FullControl, AccessControlType.Allow);
            var securitySettings = new MutexSecurity();
            securitySettings.AddAccessRule(allowEveryoneRule);

            Boolean createdNew;
            // The mutex is not owned on creation; when another process has already created it,
            // this opens the existing one, and createdNew is not used.
            _tokenCacheMutex = new Mutex(false, "Global\\Galtarix.GARDANIX.KCPlugIn.OAuth2TokenCacheMutex", out createdNew, securitySettings);
        }

        private static String GetTokenCacheFilePath()
        {
            return Path.Combine(Path.GetDirectoryName(BrandProviderRegistry.Instance().GetConfigFilePath()), _oAuth2TTokenCacheFileName);
        }

        /// <summary>
        /// Overwrites the whole file with indented JSON.
        /// </summary>
        private static void SerializeTokenCache(String tokenCacheFilePath, String cacheFileFormatValue, String productVersionValue, Dictionary<String, OAuth2TokenInfo> oAuth2TokenInfo)
        {
            OAuth2CachedTokenInfo oAuth2CachedTokenInfo = new OAuth2CachedTokenInfo
            {
                FileFormatInfo = cacheFileFormatValue,
                ProductVersionInfo = productVersionValue,
                OAuth2TokenInfo = oAuth2TokenInfo
            };
            String jsonString = JsonConvert.SerializeObject(oAuth2CachedTokenInfo, Formatting.Indented);
            File.WriteAllText(tokenCacheFilePath, jsonString);
        }

        /// <summary>
        /// Passing a null dictionary writes a file whose token map is null rather than empty;
        /// AddOrUpdateTokenCache handles that case.
        /// </summary>
        private static void CreateTokenCacheFileWithMetdata(String tokenCacheFilePath)
        {
            _logger.Info(String.Format("OAuth Local Token Cache file '{0}' not found. Creating it now @ '{1}'.", GetTokenCacheFilePath(),DateTime.Now.ToString()));
            File.Create(tokenCacheFilePath).Close();
            String cacheFileFormat = _cacheFileFormat;
            String galtarixProductVersion = BrandProviderRegistry.Instance().GetGaltarixProductVersion();
            // Creating File With empty tokenCacheNodes in it.
            SerializeTokenCache(tokenCacheFilePath, cacheFileFormat, galtarixProductVersion, null);
        }

        /// <summary>
        /// Keeps only the entries whose keys appear in configuredTokenCacheKeys, compared ignoring
        /// case, and rewrites the file only when something was removed. Example: with entries A and
        /// B cached and only "a" configured, B is removed.
        /// </summary>
        public static void PurgeTokenCache(List<String> configuredTokenCacheKeys)
        {
            try
            {
                // Requires LoadTokenCacheIfAny to have created the mutex; otherwise this call
                // throws, the catch logs it, and the null check in finally skips the release.
                _tokenCacheMutex.WaitOne();
                _logger.Debug("Acquired Mutex inside PurgeTokenCache");

                // A mutex is reentrant for its owning thread, so the nested wait and its matching
                // release inside the load do not block.
                LoadTokenCacheIfAny();

                Boolean removed = false;
                // Keys are copied first because removing from a dictionary while enumerating it
                // throws. If the load left no cache or a null token map, this line throws and
                // nothing is written.
                List<String> cachedKeys = new List<string>(_oAuth2CachedTokenInfo.OAuth2TokenInfo.Keys);
                for (Int32 index = 0; index < cachedKeys.Count; index++)
                {
                    if(configuredTokenCacheKeys.Contains(cachedKeys[index], StringComparer.OrdinalIgnoreCase) == true)
                    {
                        continue;
                    }
                    _oAuth2CachedTokenInfo.OAuth2TokenInfo.Remove(cachedKeys[index]);
                    removed = true;
                }
                cachedKeys.Clear();

                if(removed == true)
                {
                    String jsonString = JsonConvert.SerializeObject(_oAuth2CachedTokenInfo, Formatting.Indented);
                    File.WriteAllText(GetTokenCacheFilePath(), jsonString);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception occured while acquiring Mutex inside PurgeTokenCache(). Message is :: " + ex.ToString());
            }
            finally
            {
                try
                {
                    if (_tokenCacheMutex != null)
                    {
                        _tokenCacheMutex.ReleaseMutex();
                        _logger.Debug("Released Mutex inside PurgeTokenCache");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error("Exception caught while releasing the exception. Message is: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Returns true only when an existing, non-empty file was deserialized; an empty file gives
        /// false and leaves the in-memory copy as it was.
        /// </summary>
        public static Boolean LoadTokenCacheIfAny(String tokenCacheFileFormat = null)
        {
            Boolean isSuccess = false;
            try
            {
                InitializeOAuth2TokenCacheMutex();

                _tokenCacheMutex.WaitOne();
                _logger.Debug("Acquired Mutex inside LoadTokenCacheIfAny");
                String tokenCacheFilePath = GetTokenCacheFilePath();

                // A missing file is created empty. The in-memory copy is cleared and the
                // result is false.
                if (File.Exists(tokenCacheFilePath) == false)
                {
                    // Create Token Cache File With Meta Data;
                    CreateTokenCacheFileWithMetdata(tokenCacheFilePath);
                    _oAuth2CachedTokenInfo = null;
                }
                else
                {
                    String fileContent = File.ReadAllText(tokenCacheFilePath);
                    if (fileContent.Length > 0)
                    {
                        if (_oAuth2CachedTokenInfo == null)
                        {
                            _oAuth2CachedTokenInfo = new OAuth2CachedTokenInfo();
                        }
                        if (_oAuth2CachedTokenInfo.OAuth2TokenInfo == null)
                        {
                            _oAuth2CachedTokenInfo.OAuth2TokenInfo = new Dictionary<string, OAuth2TokenInfo>();
                        }
                        // The cleared dictionary belongs to the old object, which the deserialized
                        // object then replaces whole.
                        _oAuth2CachedTokenInfo.OAuth2TokenInfo.Clear();
                        
                        _oAuth2CachedTokenInfo = JsonConvert.DeserializeObject<OAuth2CachedTokenInfo>(fileContent);
                        _logger.Info("OAuth Local Token Cache loaded successfully");
                        isSuccess = true;
                    }
                    else
                    {
                        _logger.Info(String.Format("No entries found inside OAuth Local Token Cache file '{0}'", GetTokenCacheFilePath()));
                    }
                }
                // Recorded even right after the file is created, so GetCachedTokenInfo treats a
                // new file as already loaded.
                CacheFileLoadDateTime = File.GetLastWriteTimeUtc(GetTokenCacheFilePath());
            }
            catch (Exception ex)
            {
                _logger.Error("Exception occured while acquiring Mutex inside GetCachedTokenInfo(). Message is :: " + ex.ToString());
            }
            finally
            {
                try
                {
                    if (_tokenCacheMutex != null)
                    {
                        // ReleaseMutex throws when this thread does not own the mutex, as after a
                        // failed wait; the inner catch logs that instead of letting it escape.
                        _tokenCacheMutex.ReleaseMutex();
                        _logger.Debug("Released Mutex inside LoadTokenCacheIfAny");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error("Exception caught while releasing the exception. Message is: " + ex.ToString());
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Returns (true, empty) when the key was removed and the file rewritten, (false, empty)
        /// when the key is absent, and (false, message) on an exception. Keys are compared
        /// case-sensitively by the dictionary's default comparer.
        /// </summary>
        public static Tuple<Boolean, String> RemoveCacheEntry(String tokenKey)
        {
            Boolean isSuccess = false;
            String errorMessage = String.Empty;
            try
            {
                _tokenCacheMutex.WaitOne();
                _logger.Debug("Acquired Mutex inside RemoveCacheEntry");

                // Reload first so the removal acts on the file; the file is then rewritten from
                // that copy.
                LoadTokenCacheIfAny();
                if (_oAuth2CachedTokenInfo != null && _oAuth2CachedTokenInfo.OAuth2TokenInfo != null && _oAuth2CachedTokenInfo.OAuth2TokenInfo.ContainsKey(tokenKey))
                {
                    if(_oAuth2CachedTokenInfo.OAuth2TokenInfo.Remove(tokenKey) == true)
                    {
                        String jsonString = JsonConvert.SerializeObject(_oAuth2CachedTokenInfo, Formatting.Indented);
                        File.WriteAllText(GetTokenCacheFilePath(), jsonString);
                        isSuccess = true;
                        // Records the new write time so the next GetCachedTokenInfo does not
                        // reload this process's own write.
                        CacheFileLoadDateTime = File.GetLastWriteTimeUtc(GetTokenCacheFilePath());
                        _logger.Debug(String.Format("RemoveCacheEntry, requested token cache entry is deleted for the key '{0}'", tokenKey));
                    }
                    else
                    {
                        _logger.Debug(String.Format("RemoveCacheEntry, unable to delete the requested tokens for the key '{0}'", tokenKey));
                    }
                }
                else
                {
                    _logger.Debug(String.Format("RemoveCacheEntry, no cached tokens found for the key '{0}'", tokenKey));
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                _logger.Error("Exception occured while acquiring Mutex inside RemoveCacheEntry(). Message is :: " + ex.ToString());
            }
            finally
            {
                try
                {
                    if (_tokenCacheMutex != null)
                    {
                        _tokenCacheMutex.ReleaseMutex();
                        _logger.Debug("Released Mutex inside RemoveCacheEntry");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error("Exception caught while releasing the exception. Message is: " + ex.ToString());
                }
            }
            return new Tuple<Boolean, String>(isSuccess, errorMessage);
        }

        /// <summary>
        /// Returns a new OAuth2TokenInfo holding decrypted plain-text tokens. When the key is
        /// absent it returns null with an empty message, and on failure it returns null with the
        /// exception message.
        /// </summary>
        public static Tuple<OAuth2TokenInfo, String> GetCachedTokenInfo(String tokenKey)
        {
            OAuth2TokenInfo oAuth2TokenInfo = null;
            String errorMessage = String.Empty;
            try
            {
                _tokenCacheMutex.WaitOne();
                _logger.Debug("Acquired Mutex inside GetCachedTokenInfo");
                String tokenCacheFilePath = GetTokenCacheFilePath();

                // Reloads only when the file's write time differs from the one recorded at the
                // last load or write. When the file is missing, the in-memory copy is used as is.
                if (File.Exists(tokenCacheFilePath) == true &&
                    File.GetLastWriteTimeUtc(tokenCacheFilePath) != CacheFileLoadDateTime)
                {
                    LoadTokenCacheIfAny();
                }

                if (_oAuth2CachedTokenInfo != null && _oAuth2CachedTokenInfo.OAuth2TokenInfo != null && _oAuth2CachedTokenInfo.OAuth2TokenInfo.ContainsKey(tokenKey))
                {
                    OAuth2TokenInfo foundOAuth2TokenInfo;
                    if (_oAuth2CachedTokenInfo.OAuth2TokenInfo.TryGetValue(tokenKey, out foundOAuth2TokenInfo))
                    {
                        _logger.Debug(String.Format("GetCachedTokenInfo, tokens retrieved successfully for the key '{0}'", tokenKey));
                        oAuth2TokenInfo = new OAuth2TokenInfo();
                        // DecryptPassword yields a GaltarixSecureString; ToStringAndClear turns it
                        // into a string and wipes its buffer.
                        oAuth2TokenInfo.AccessToken = ConfigInfo.DecryptPassword(foundOAuth2TokenInfo.AccessToken).ToStringAndClear();
                        oAuth2TokenInfo.RefreshToken = ConfigInfo.DecryptPassword(foundOAuth2TokenInfo.RefreshToken).ToStringAndClear();
                        oAuth2TokenInfo.ExpiresIn = foundOAuth2TokenInfo.ExpiresIn;
                        oAuth2TokenInfo.ExpiresOn = foundOAuth2TokenInfo.ExpiresOn;
                    }
                    else
                    {
                        _logger.Debug(String.Format("GetCachedTokenInfo, unable to get the requested tokens for the key '{0}'", tokenKey));
                    }
                }
                else
                {
                    _logger.Debug(String.Format("GetCachedTokenInfo, no cached tokens found for the key '{0}'", tokenKey));
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                _logger.Error("GetCachedTokenInfo, exception occured while acquiring Mutex. Message is :: " + ex.ToString());
            }
            finally
            {
                try
                {
                    if (_tokenCacheMutex != null)
                    {
                        _tokenCacheMutex.ReleaseMutex();
                        _logger.Debug("Released Mutex inside GetCachedTokenInfo");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error("Exception caught while releasing the exception. Message is: " + ex.ToString());
                }
            }
            return new Tuple<OAuth2TokenInfo, String>(oAuth2TokenInfo, errorMessage);
        }

        /// <summary>
        /// Encrypts both tokens first, then reads the file fresh instead of relying on the
        /// write-time check, inserts or replaces the entry, and rewrites the whole file.
        /// </summary>
        public static Tuple<Boolean, String> AddOrUpdateTokenCache(String tokenKey, OAuth2TokenInfo oAuth2TokenInfo)
        {
            Boolean isSuccess = false;
            String errorMessage = String.Empty;
            try
            {
                _tokenCacheMutex.WaitOne();
                _logger.Debug("Acquired Mutex inside UpdateTokenCache");

                OAuth2TokenInfo encryptedOAuth2TokenInfo = new OAuth2TokenInfo();
                encryptedOAuth2TokenInfo.AccessToken = ConfigInfo.EncryptPassword(oAuth2TokenInfo.AccessToken);
                encryptedOAuth2TokenInfo.RefreshToken = ConfigInfo.EncryptPassword(oAuth2TokenInfo.RefreshToken);
                encryptedOAuth2TokenInfo.ExpiresIn = oAuth2TokenInfo.ExpiresIn;
                encryptedOAuth2TokenInfo.ExpiresOn = oAuth2TokenInfo.ExpiresOn;

                String tokenCacheFilePath = GetTokenCacheFilePath();
                if (File.Exists(tokenCacheFilePath) == false)
                {
                    // Create Token Cache File With Meta Data;
                    CreateTokenCacheFileWithMetdata(tokenCacheFilePath);
                }

                String fileContent = File.ReadAllText(tokenCacheFilePath);
                if (fileContent.Length > 0)
                {
                    _oAuth2CachedTokenInfo = JsonConvert.DeserializeObject<OAuth2CachedTokenInfo>(fileContent);
                    // A file just made by CreateTokenCacheFileWithMetdata deserializes with a null
                    // token map, which the else branch handles.
                    if (_oAuth2CachedTokenInfo.OAuth2TokenInfo != null)
                    {
                        if (_oAuth2CachedTokenInfo.OAuth2TokenInfo.ContainsKey(tokenKey))
                        {
                            _oAuth2CachedTokenInfo.OAuth2TokenInfo[tokenKey] = encryptedOAuth2TokenInfo;
                        }
                        else
                        {
                            _oAuth2CachedTokenInfo.OAuth2TokenInfo.Add(tokenKey, encryptedOAuth2TokenInfo);
                        }
                    }
                    else
                    {
                        _oAuth2CachedTokenInfo.OAuth2TokenInfo = new Dictionary<string, OAuth2TokenInfo>();
                        _oAuth2CachedTokenInfo.OAuth2TokenInfo.Add(tokenKey, encryptedOAuth2TokenInfo);
                    }
                }
                else
                {
                    // An empty file falls back to the in-memory copy; there Add throws if the key
                    // is already present, and the catch turns that into a false result carrying
                    // the message.
                    if (_oAuth2CachedTokenInfo == null)
                    {
                        _oAuth2CachedTokenInfo = new OAuth2CachedTokenInfo();
                    }

                    if (_oAuth2CachedTokenInfo.OAuth2TokenInfo == null)
                    {
                        _oAuth2CachedTokenInfo.OAuth2TokenInfo = new Dictionary<string, OAuth2TokenInfo>();
                    }
                    _oAuth2CachedTokenInfo.OAuth2TokenInfo.Add(tokenKey, encryptedOAuth2TokenInfo);
                }
                String jsonString = JsonConvert.SerializeObject(_oAuth2CachedTokenInfo, Formatting.Indented);
                File.WriteAllText(tokenCacheFilePath, jsonString);
                // Keeps the staleness check in GetCachedTokenInfo from reloading this write.
                CacheFileLoadDateTime = File.GetLastWriteTimeUtc(GetTokenCacheFilePath());

                isSuccess = true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                _logger.Error("Exception occured while acquiring Mutex inside AddOrUpdateTokenCache(). Message is :: " + ex.ToString());
            }
            finally
            {
                try
                {
                    if (_tokenCacheMutex != null)
                    {
                        _tokenCacheMutex.ReleaseMutex();
                        _logger.Debug("Released Mutex inside AddOrUpdateTokenCache");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error("Exception caught while releasing the exception. Message is: " + ex.ToString());
                }
            }
            return new Tuple<Boolean, String>(isSuccess, errorMessage);
        }

        /// <summary>
        /// Example: (" user1 ", "abc", "imap") gives "USER1_ABC_IMAP". The user name and client id
        /// are trimmed but the protocol is not, and any null or empty part gives an empty key.
        /// </summary>
        public static String ConstructTokenCacheKey(String userName, String clientId, String protocol)
        {
            if (String.IsNullOrEmpty(userName) == true || String.IsNullOrEmpty(clientId) == true || String.IsNullOrEmpty(protocol) == true)
            {
                return String.Empty;
            }
            return userName.Trim().ToUpper() + "_" + clientId.Trim().ToUpper() + "_" + protocol.ToUpper();
        }
    }

    /// <summary>
    /// Shape of the cache file: format and product version strings, plus the token entries keyed by
    /// cache key, each holding encrypted tokens and expiry values.
    /// </summary>
    public class OAuth2CachedTokenInfo
    {
        public String FileFormatInfo { get; set; }

        public String ProductVersionInfo { get; set; }

        public Dictionary<String, OAuth2TokenInfo> OAuth2TokenInfo { get; set; }
    }
}
