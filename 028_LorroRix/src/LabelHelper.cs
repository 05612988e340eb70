/*
 * Holds three process-wide label words for case, client and associate in static fields,
 * replaceable through the static setters. Instance properties read those statics on every get, so
 * all instances see a change at once, and the composed prompt strings are rebuilt from the current
 * values each time.
 */
using Microsoft.VisualBasic;
using System;

namespace LorroRix
{
    public class LabelHelper
    {
        private static string _GlobalCaseLabel;

        private static string _GlobalClientLabel;

        private static string _GlobalAssociateLabel;

        /// <summary>
        /// Runs before any member is first used, so the getters never see the fields unset unless a
        /// caller later assigns null.
        /// </summary>
        static LabelHelper()
        {
            _GlobalCaseLabel = "Case";
            _GlobalClientLabel = "Client";
            _GlobalAssociateLabel = "Associate";
        }

        public static string GlobalCaseLabel
        {
            get
            {
                return _GlobalCaseLabel;
            }
            set
            {
                _GlobalCaseLabel = value;
            }
        }

        public static string GlobalClientLabel
        {
            get
            {
                return _GlobalClientLabel;
            }
            set
            {
                _GlobalClientLabel = value;
            }
        }

        public static string GlobalAssociateLabel
        {
            get
            {
                return _GlobalAssociateLabel;
            }
            set
            {
                _GlobalAssociateLabel = value;
            }
        }

        public string ClientLabel
        {
            get
            {
                return GlobalClientLabel;
            }
        }

        public string CaseLabel
        {
            get
            {
                return GlobalCaseLabel;
            }
        }

        public string AssociateLabel
        {
            get
            {
                return GlobalAssociateLabel;
            }
        }

        /// <summary>
        /// Uses current-culture lowering: "Case" gives "case". A null case label makes ToLower
        /// throw NullReferenceException.
        /// </summary>
        public string LowerCaseCaseLabel
        {
            get
            {
                return GlobalCaseLabel.ToLower();
            }
        }

        public string SelectDocumentsToAssign
        {
            get
            {
                // With the defaults this yields "Select documents to Assign to this Case"; a null
                // label concatenates as empty.
                return "Select documents to Assign to this " + GlobalCaseLabel;
            }
        }

        public string SelectCaseAssociates
        {
            get
            {
                // The plural is just an appended "s", so the defaults give "Select Case
                // Associates".
                return "Select " + GlobalCaseLabel + " " + GlobalAssociateLabel + "s";
            }
        }
    }
}
