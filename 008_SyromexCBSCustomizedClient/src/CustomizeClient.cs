/*
 * Wraps a native customization library that loads a settings file and answers string and boolean
 * items for each language, and keeps the common values in static fields. Init loads the file and
 * sets the language. On success, LoadDefaultInfosInno fills every cached page, ID, flag and jump
 * type by reading each item in that language, and a later change of LanguageCode repeats that
 * load. StringInfo and BoolInfo read live from the native side, while the properties return the
 * cached copies, trimmed. URL opening goes through the same library, and the configured jump type
 * decides hidden mode and whether a browser fallback is tried.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
using WMM.Common;

namespace Syromex.CBSCustomizedClient
{
    /// <summary>
    /// Parsed from the "CustomizeType" item by StringToCustomizeType; an empty or unknown value
    /// also gives None.
    /// </summary>
    public enum CustomizeType
    {
        None = 0, //初始值，保留
        Normal = 1,
        DR = 2
    }

    /// <summary>
    /// Parsed from the "CBSJumpType" item. The field starts as Jump, but any loaded value other
    /// than Jump or Disable, including an empty one, becomes Hide.
    /// </summary>
    public enum CBSJumpType
    {
        Disable = 0, //禁用了CBS点击后无反应
        Jump = 1, //需要跳转
        Hide = 2 //隐藏式跳转
    }

    /// <summary>
    /// Member names are the language strings sent to the native reader through ToString and matched
    /// by StringToLanguageCode, so renaming a member changes which items are read.
    /// </summary>
    [System.Reflection.Obfuscation]
    public enum LanguageCode
    {
        ENG = 0, 		//英文
        CHS = 1,		//简体中文
        CHT = 2,		//传统中文-台湾
        ZHH = 3,		//传统中文-香港
        FRA = 4,		//法语-法国
        ESP = 5,		//西班牙语-西班牙
        ESM = 6,		//西班牙语-墨西哥
        DEU = 7,		//德语-德国
        JPN = 8,		//日语-日本
        PTG = 9,		//葡萄牙语-巴西
        RUS = 10,		//俄语-俄罗斯
        ITA = 11,		//意大利语-意大利
        PLK = 12,		//波兰语-波兰
        ARG = 13,		//阿拉伯语-阿拉伯
        HEB = 14,		//希伯来语-以色列
        KOR = 15,		//朝鲜/韩国语-韩国or朝鲜
        NLD = 16,		//荷兰语-荷兰
        ESN = 17,		//西班牙语-拉丁美洲
        SWE = 18,		//瑞典语--瑞典
        IDN = 19,		//印度尼西亚语--印度尼西亚
        IND = 20		//印度语--印度
    }

    public class CustomizeClient
    {
        #region private field
        //定义一个变量记录当前的语言类型
        static LanguageCode m_currentLang = LanguageCode.ENG;
        /// <summary>
        /// Capacity of the StringBuilder that StringInfo hands to the native reader, also passed as
        /// its size.
        /// </summary>
        const int MAX_URL_LEN = 1024;
        const int MAX_SETTING_LEN = 128;
        /// <summary>
        /// Cached copies of file items. They stay empty until Init succeeds, and StringInfo never
        /// returns null, so the trimming properties never see null.
        /// </summary>
        static string m_OrderPage = string.Empty;
        static string m_InstallJumpPage = string.Empty;
        static string m_UninstallJumpPage = string.Empty;
        static string m_RegisterJumpPage = string.Empty;
        static string m_UpdateJumpPage = string.Empty;
        static string m_HomePage = string.Empty;
        static string m_ProductPage = string.Empty;
        static string m_SupportPage = string.Empty;
        static string m_ContactPage = string.Empty;
        static string m_HelpOnlinePage = string.Empty;
        static string m_AID = string.Empty;       //分析模块中使用的ID值
        static string m_PID = string.Empty;    //产品唯一标识ID
        /// <summary>
        /// These defaults last only until Init succeeds; after that each field holds whatever
        /// BoolInfo returned.
        /// </summary>
        static bool m_EnabelAD = true;
        static bool m_EnableUpdate = true;
        static bool m_TipsEnable = true;
        static bool m_EnableProductSuit = true;
        static CustomizeType m_CustomizeType = CustomizeType.None;
        static CBSJumpType m_CBSJumpType = CBSJumpType.Jump;
        #endregion

        /// <summary>
        /// Loads the customization file into the native library's state, which every later read and
        /// enumeration uses.
        /// </summary>
        [DllImport("WSUtilities.dll", EntryPoint = "LoadCustomizeXMLFileW", CharSet = CharSet.Unicode)]
        private extern static bool LoadFile( [MarshalAs(UnmanagedType.LPTStr)] string fileName );

        /// <summary>
        /// Reads a named item for a language into value; StringInfo passes the type argument empty,
        /// with size zero.
        /// </summary>
        [DllImport("WSUtilities.dll", EntryPoint = "ReadCustomizeInfoW", CharSet = CharSet.Unicode)]
        private extern static bool ReadInfo( [MarshalAs(UnmanagedType.LPTStr)] string name,
            [MarshalAs(UnmanagedType.LPTStr)]string language,
            [MarshalAs(UnmanagedType.LPTStr)]StringBuilder value, long valueSize,
            [MarshalAs(UnmanagedType.LPTStr)]string type, long typeSize );

        [DllImport("WSUtilities.dll", EntryPoint = "ReadCustomizeBoolInfoW", CharSet = CharSet.Unicode)]
        private extern static bool ReadBoolInfo( [MarshalAs(UnmanagedType.LPTStr)] string name,
            [MarshalAs(UnmanagedType.LPTStr)]string language);

        /// <summary>
        /// Opens an enumeration handle of the kind given by NameEnumertorType, which GetSupportLang
        /// passes to ReleaseEnumerator when done.
        /// </summary>
        [DllImport("WSUtilities.dll", EntryPoint = "CustomizeNameEnumeratorW", CharSet = CharSet.Unicode)]
        private extern static IntPtr NameEnumerator(int entorType, 
            [MarshalAs(UnmanagedType.LPTStr)] string valueType, 
            [MarshalAs(UnmanagedType.LPTStr)] string language);

        [DllImport("WSUtilities.dll", EntryPoint = "EnumerateCustomizeNameW", CharSet = CharSet.Unicode)]
        private extern static bool EnumerateName( IntPtr enumerator,
            [MarshalAs(UnmanagedType.LPTStr)] string value,
            long valueSize);

        [DllImport("WSUtilities.dll", EntryPoint = "ReleaseCustomizeNameEnumerator", CharSet = CharSet.Unicode)]
        private extern static void ReleaseEnumerator( IntPtr enumerator );

        /// <summary>
        /// Opens a URL; this class uses nOpenMode 0 for normal mode and 1 for hidden mode.
        /// </summary>
        [DllImport("WSUtilities.dll", CharSet = CharSet.Unicode)]
        private extern static bool WSOpenURLW( [MarshalAs(UnmanagedType.LPTStr)] string strURL, int nOpenMode );

        /// <summary>
        /// Cast to int for NameEnumerator, so the member order fixes the values 0, 1 and 2.
        /// </summary>
        private enum NameEnumertorType
        {
            LanguageName,
            SettingName,
            URLName
        }

        #region public interface
        /// <summary>
        /// The language is stored even when loading fails, but the cached values are reloaded only
        /// on success. A failed Init therefore leaves them empty or at their defaults.
        /// </summary>
        public static bool Init( string customizeConfigFile, LanguageCode defLanguageCode )
        {
            bool succeed = LoadFile( customizeConfigFile );

            m_currentLang = defLanguageCode;

            if( succeed )
                LoadDefaultInfosInno(m_currentLang);

            return succeed;
        }

        /// <summary>
        /// Reads an item in the current language, for example "OrderPage" with language "CHS". A
        /// failed read returns an empty string, so a missing item and an empty one look alike.
        /// </summary>
        public static string StringInfo( string itemName )
        {
            StringBuilder sb = new StringBuilder( MAX_URL_LEN );

            string language = m_currentLang.ToString();
            bool succeed = ReadInfo(itemName, language, sb, MAX_URL_LEN, string.Empty, 0L);

            if (succeed)
                return sb.ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Returns the native result directly, with no separate failure case.
        /// </summary>
        public static bool BoolInfo(string itemName )
        {
            string language = m_currentLang.ToString();
            return ReadBoolInfo( itemName, language);
        }

        /// <summary>
        /// Enumerated from the native library on every access; no list is cached.
        /// </summary>
        public static List<string> SupportLanguage
        {
            get { return GetSupportLang(); }
        }

        /// <summary>
        /// Setting a different language reloads every cached value; setting the same one does
        /// nothing.
        /// </summary>
        public static LanguageCode LanguageCode
        {
            get { return m_currentLang; }
            set { SetLanguage(value); }
        }

        /// <summary>
        /// bJumed selects hidden mode only when the jump type is Hide. For example, OpenUrl(url)
        /// always uses mode 0, while OpenUrl(url, true) under Hide uses mode 1.
        /// </summary>
        public static void OpenUrl(string strURL, bool bJumed = false)
        {
            if (string.IsNullOrEmpty(strURL))
                return;

            int nOpenMode = 0;
            if (bJumed && CBSJumpType == CBSJumpType.Hide)
                nOpenMode = 1;

            try
            {
                bool succeed = WSOpenURLW(strURL, nOpenMode);

                // When the native open fails, a browser fallback is tried unless the jump type is
                // Hide, in which case the failure is silent.
                if (!succeed)
                {
                    if (CBSJumpType != CBSJumpType.Hide)
                    {
                        FileUtils.OpenUrlWithIE(strURL, true);
                    }                    
                }
            }
            catch (Exception e)
            {
                // Exceptions, such as one from a missing native library, are only traced and never
                // rethrown.
                Trace.WriteLine("OpenUrl :" + e.Message);
            }
        }

        /// <summary>
        /// Always uses hidden mode and ignores the result, with no browser fallback whatever
        /// CBSJumpType is.
        /// </summary>
        public static void OpenUrlHide(string strURL)
        {
            if (string.IsNullOrEmpty(strURL))
                return;

            int nOpenMode = 1;
            try
            {
                bool succeed = WSOpenURLW(strURL, nOpenMode);
            }
            catch (Exception e)
            {
                Trace.WriteLine("OpenUrl :" + e.Message);
            }
        }

        /// <summary>
        /// Hidden mode with no try/catch, so a failure to call the native library reaches the
        /// caller.
        /// </summary>
        public static void OpenStaticURL(string url)
        {
            WSOpenURLW(url, 1);
        }
        #endregion

        #region properties
        //产品唯一标识ID
        public static string PID
        {
            get
            {
                // Trimmed on each read, so the raw field keeps any surrounding whitespace from the
                // file; this trimmed value goes into LiveUpdate.ini and the redirect URLs.
                return m_PID.Trim();
            }
        }
        #region url anchor for cbs
        public static string OrderPage
        {
            get
            {
                return m_OrderPage.Trim();
            }
        }

        public static string InstallJumpPage
        {
            get { return m_InstallJumpPage.Trim(); }
        }

        public static string UninstallJumpPage
        {
            get { return m_UninstallJumpPage.Trim(); }
        }

        public static string RegisterJumpPage
        {
            get { return m_RegisterJumpPage.Trim(); }
        }

        public static string UpdateJumpPage
        {
            get { return m_UpdateJumpPage.Trim(); }
        }

        public static string HomePage
        {
            get { return m_HomePage.Trim(); }
        }

        public static string ProductPage
        {
            get { return m_ProductPage.Trim(); }
        }

        public static string SupportPage
        {
            get { return m_SupportPage.Trim(); }
        }

        public static string ContactPage
        {
            get { return m_ContactPage.Trim(); }
        }

        public static string HelpOnlinePage
        {
            get { return m_HelpOnlinePage.Trim(); }
        }
        #endregion

        //软件类型
        public static CustomizeType CustomizeType
        {
            get
            {
                return m_CustomizeType;
            }
        }

        /// <summary>
        /// OpenUrl reads this to choose hidden mode and to decide on the browser fallback.
        /// </summary>
        public static CBSJumpType CBSJumpType
        {
            get
            {
                return m_CBSJumpType;
            }
        }

        public static string AID
        {
            get
            {
                return m_AID.Trim();
            }
        }

        /// <summary>
        /// 是否显示广告
        /// </summary>
        public static bool EnabelAD
        {
            get
            {
                return m_EnabelAD;
            }
        }

        /// <summary>
        /// 是否允许更新
        /// </summary>
        public static bool EnableUpdate
        {
            get
            {
                return m_EnableUpdate;
            }
        }

        /// <summary>
        /// 是否开启气泡提示
        /// </summary>
        public static bool TipsEnable
        {
            get
            {
                return m_TipsEnable;
            }
        }

        public static bool EnableProductSuit
        {
            get
            {
                return m_EnableProductSuit;
            }
        }
        #endregion

        #region private manod
        //安装程序使用的接口
        private static void LoadDefaultInfosInno(LanguageCode languageCode)
        {
            m_OrderPage = StringInfo("OrderPage");
            m_InstallJumpPage = StringInfo("InstallJumpPage");
            m_UninstallJumpPage = StringInfo("UninstallJumpPage");
            m_RegisterJumpPage = StringInfo("RegisterJumpPage");
            m_UpdateJumpPage = StringInfo("UpdateJumpPage");
            m_HomePage = StringInfo("HomePage");
            m_ProductPage = StringInfo("ProductPage");
            m_SupportPage = StringInfo("SupportPage");
            m_ContactPage = StringInfo("ContactPage");
            m_HelpOnlinePage = StringInfo("HelpOnlinePage");
            m_AID = StringInfo("AID");
            m_PID = StringInfo("PID");
            m_EnabelAD = BoolInfo("EnableAD");
            m_EnableUpdate = BoolInfo("EnableUpdate");
            m_TipsEnable = BoolInfo("TipsEnable");
            m_EnableProductSuit = BoolInfo("EnableProductSuit");
            // An empty or failed read gives Hide here and None on the next line, through the
            // parsers.
            m_CBSJumpType = StringToCBSJumpType(StringInfo("CBSJumpType"));
            m_CustomizeType = StringToCustomizeType(StringInfo("CustomizeType"));
        }

        private static void SetLanguage(LanguageCode languageCode)
        {
            if (languageCode != m_currentLang)
            {
                m_currentLang = languageCode;
                LoadDefaultInfosInno(m_currentLang);
            }
        }

        /// <summary>
        /// Lists the language names the loaded file offers. Each call writes into the same
        /// 128-character buffer string, which is cut at its first NUL, or copied whole when there
        /// is none.
        /// </summary>
        private static List<string> GetSupportLang()
        {
            const int MAX_BUFFER_SIZE = 128;

            List<string> languageList = new List<string>();
            string value = new String(new char[MAX_BUFFER_SIZE]);

            var binder = NameEnumerator( (int)NameEnumertorType.LanguageName, string.Empty, m_currentLang.ToString() );

            while ( EnumerateName(binder, value, MAX_BUFFER_SIZE) )
            {
                int end = value.IndexOf('\0');
                languageList.Add(end < 0 ? string.Copy(value) : value.Substring(0, end));
            }

            // The handle is released once EnumerateName reports no more names.
            ReleaseEnumerator(binder);

            return languageList;
        }

        /// <summary>
        /// Compared case-insensitively under the current culture: "jump" gives Jump, "DISABLE"
        /// gives Disable, and anything else, including empty, gives Hide.
        /// </summary>
        private static CBSJumpType StringToCBSJumpType(string jumpType)
        {
            if (jumpType.Equals("Jump", StringComparison.CurrentCultureIgnoreCase))
            {
                return CBSJumpType.Jump;
            }
            else if (jumpType.Equals("Disable", StringComparison.CurrentCultureIgnoreCase))
            {
                return CBSJumpType.Disable;
            }
            else
            {
                return CBSJumpType.Hide;
            }
        }

        /// <summary>
        /// Compared case-insensitively: "dr" gives DR, "NORMAL" gives Normal, and anything else,
        /// including empty, gives None.
        /// </summary>
        private static CustomizeType StringToCustomizeType(string customizeType)
        {
            if (customizeType.Equals("DR", StringComparison.CurrentCultureIgnoreCase))
            {
                return CustomizeType.DR;
            }
            else if (customizeType.Equals("Normal", StringComparison.CurrentCultureIgnoreCase))
            {
                return CustomizeType.Normal;
            }
            else
            {
                return CustomizeType.None;
            }
        }

        /// <summary>
        /// The name must first match a member exactly, so the ignore-case Parse only ever sees
        /// exact names. "CHS" gives CHS, while "chs", null or an unknown code falls back to ENG.
        /// </summary>
        public static LanguageCode StringToLanguageCode(string language)
        {
            LanguageCode lanCode = LanguageCode.ENG;

            if (Array.IndexOf<string>(Enum.GetNames(typeof(LanguageCode)), language) != -1)
            {
                lanCode = (LanguageCode)Enum.Parse(typeof(LanguageCode), language, true);
            }

            return lanCode;
        }
        #endregion
    }
}
