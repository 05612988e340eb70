/*
 * Shared constants: product names, application guids that the configuration defaults compare
 * against, and alias strings for vault properties, an object type, signature classes and a
 * time-unit value list.
 */
using MFiles.VAF.Configuration;

using Newtonsoft.Json;

namespace MFiles.ComplianceKit
{
    public static class Constants
    {
        public const int MFServerUserID = -102;
        public const int TaskQueueNotFound = -2147221503;
        public static string VaultExtensionMethodProxy = "MFiles.ComplianceKit.MFEventHandlerVaultExtensionMethod";
        

        public static class Names
        {
            public const string ProductName = "Compliance Kit";
            public const string ProductCode = "ComplianceKit";

            public const string NamespaceHuman = "M-Files.ComplianceKit";
            public const string Namespace = "MFiles.ComplianceKit";
        }

        public static class Applications
        {
            /// <summary>
            /// Only this guid carries braces; lookups such as CanInstallApplication compare strings
            /// exactly, so each constant must keep the same form as the guids it is matched
            /// against.
            /// </summary>
            public const string ComplianceKit = "{58E4F21F-A933-417D-9C9D-DCC7EA170EE3}";
            public const string CKHomeScreen2015 = "F101258B-FD65-4199-B22F-240B507C0DCC";
            public const string CKHomeScreen2018 = "61BF8F88-9F27-4196-9E84-5072662E8D51";
            public const string QmsUi = "4DB617FA-688D-4D1F-AF31-313DEA59042F";
            public const string CkInstaller = "2740178F-038F-4E61-9A75-F4D1CF3E06DF";

            public const string QmsUix2 = "1CC712DA-1D15-46AC-9338-5288D6E7D861";
        }
        /// <summary>
        /// Property, object type and class entries are alias strings, not numeric IDs.
        /// </summary>
        public static class Property
        {
            public const string IsRecord = "M-Files.ComplianceKit.IsRecord";
            public const string Signatures = "M-Files.QMS.Signatures";
            public const string SignatureID = "M-Files.QMS.Signature.Identifier";
        }
        public static class ObjectType
        {
            public const string Signature = "M-Files.QMS.Signature.ObjectType";
        }

        public static class Class
        {
            public const string EmptySignature = "M-Files.QMS.Signature.Class.Empty";
            public const string ExecutedSignature = "M-Files.QMS.Signature.Class.Executed";
            public const string InvalidatedSignature = "M-Files.QMS.Signature.Class.Invalidated";
        }

        /// <summary>
        /// RefMember names Alias through nameof, so renaming that constant keeps the attribute in
        /// step; each item below is marked with MFValueListItem.
        /// </summary>
        [MFValueListAttribute(
                            RefMember = nameof(Alias)
                          )]
        public static class TimeUnits
        {
            public const string Alias = "M-Files.ComplianceKit.TimeUnits";
            [MFValueListItem]
            public const string Days = "{0D07D3DA-C65F-40CB-949C-73B047347D40}";
            [MFValueListItem]
            public const string Months = "{119FD6F3-5294-471F-8FB5-C5D6E88C4FD7}";
            [MFValueListItem]
            public const string Years = "{E0A5B295-4E02-455B-97F9-ECA43043D5DE}";
            [MFValueListItem]
            public const string Weeks = "{FA1E2373-C4B0-4A0F-B519-8C79C3042244}";
            [MFValueListItem]
            public const string WeekDays = "{AF4B78F5-E074-456B-B4DA-77E9E6FD7020}";
        }
    }
}
