/*
 * Holds the command-line settings as static properties, set by ParseParams and read by
 * CBSCustomClientManager.Start. Arguments come as flag-value pairs; the language code is mapped by
 * name, and the agent type arrives as an integer cast to _AgentType.
 */
using System;

namespace Syromex.CBSCustomizedClient
{
    public static class ReportParams
    {
        /// <summary>
        /// Defaults for absent flags are not URL-only, no agent type and English; the string
        /// properties stay null.
        /// </summary>
        static ReportParams()
        {
            OnlyURL = false;
            AgentType = _AgentType.AT_NONE;
            LanguageCode = LanguageCode.ENG;
        }
        public static String FilePath { get; private set; } //路径

        public static LanguageCode LanguageCode { get; private set; } //语言代码

        public static _AgentType AgentType { get; private set; } //调用处

        public static bool OnlyURL { get; private set; } //是唯一的连接则直接跳转

        public static String StringURL { get; private set; } //所需要跳转的连接

        public static String DocumentPath { get; private set; } //需要生成缩略图的文档

        public static String DocumentOutPath { get; private set; } //缩略图输出目录

        //解析启动参数
        public static void ParseParams(string[] args)
        {
            if (args == null)
                return;
            // Steps by two, pairing args[i] with args[i+1], so "/Language CHS /AgentType 4" sets
            // CHS and AT_OrderPage. A trailing flag without a value is skipped, an unknown flag
            // still consumes the token after it, and a repeated flag keeps its last value.
            for (int i = 0; i < args.Length - 1; i += 2)
            {
                // Flags must match exactly, including case, so "/filepath" is ignored.
                switch(args[i])
                {
                    case "/FilePath":
                        FilePath = args[i + 1];
                        break;
                    case "/Language":
                        {
                            CovertLanguageCode(args[i + 1]);
                        }
                        break;
                    case "/AgentType":
                        // Convert.ToInt32 throws on a non-number, and any integer is cast without
                        // a range check; an undefined value such as 99 opens nothing in OpenURL.
                        AgentType = (_AgentType)Convert.ToInt32(args[i + 1]);
                        break;
                    case "/DocumentPath":
                        DocumentPath = args[i + 1];
                        break;
                    case "/DocumentOutPath":
                        DocumentOutPath = args[i + 1];
                        break;
                    case "/OpenURL":
                        StringURL = args[i + 1];
                        // Puts Start into URL-only mode wherever this flag falls among the others.
                        OnlyURL = true;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on the code names; an unknown code leaves the previous
        /// value, which is ENG unless set earlier.
        /// </summary>
        private static void CovertLanguageCode(string strLang)
        {
           switch(strLang)
            {
                case "ENG":
                   LanguageCode = LanguageCode.ENG;
                   break;
               case "CHS":
                   LanguageCode = LanguageCode.CHS;
                   break;
               case "CHT":
                   LanguageCode = LanguageCode.CHT;
                   break;
               case "ZHH":
                   LanguageCode = LanguageCode.ZHH;
                   break;
               case "FRA":
                   LanguageCode = LanguageCode.FRA;
                   break;     
               case "ESP":
                   LanguageCode = LanguageCode.ESP;   
                   break;      
               case "ESM":
                   LanguageCode = LanguageCode.ESM;
                   break;
               case "DEU":
                   LanguageCode = LanguageCode.DEU;
                   break;        
               case "JPN":
                   LanguageCode = LanguageCode.JPN;
                   break;        
               case "PTG":
                   LanguageCode = LanguageCode.PTG;
                   break;     
               case "RUS":
                   LanguageCode = LanguageCode.RUS;
                   break;
               case "ITA":
                   LanguageCode = LanguageCode.ITA;
                   break;
               case "PLK":
                   LanguageCode = LanguageCode.PLK;
                   break;
               case "ARG":
                   LanguageCode = LanguageCode.ARG;
                   break;
               case "HEB":
                   LanguageCode = LanguageCode.HEB;
                   break;
               case "KOR":
                   LanguageCode = LanguageCode.KOR;
                   break;
               case "NLD":
                   LanguageCode = LanguageCode.NLD;
                   break;
               case "ESN":
                   LanguageCode = LanguageCode.ESN;
                   break;
               case "SWE":
                   LanguageCode = LanguageCode.SWE;
                   break;
               case "IDN":
                   LanguageCode = LanguageCode.IDN;
                   break;
               case "IND":
                   LanguageCode = LanguageCode.IND;
                   break;
           }
        }

        /// <summary>
        /// Values arrive as integers from /AgentType, so the numbers, and not just the names, must
        /// stay fixed; AT_NONE has no case in OpenURL.
        /// </summary>
        public enum _AgentType
        {
            AT_NONE = -1,
            AT_ContactPage = 0,      //点击联系我们
            AT_HelpPage = 1,         //点击帮助
            AT_HomePage = 2,         //首页
            AT_ProductPage = 3,      //了解更多produce页面
            AT_OrderPage = 4,        //buy
            AT_RegJumpPage = 5,      //VIP Service
            AT_SupportPage = 6,       //点击支持按钮
            AT_Recoverit = 7,
            AT_NPSJump = 8,
            AT_VideoRepairOrderPage = 9,
            AT_PhotoRepairOrderPage = 10,
            AT_RepairToolkitOrderPage = 11,
            AT_DocumentRepairOrderPage = 12,
            AT_AudioRepairOrderPage = 13,
            AT_UpdateToolkitOrderPage = 14
        }
    }
}
