/*
 * Describes one email address and turns its suggestion list and two flags into WPF Visibility
 * values. CanAdd and CanNew read the same list: CanAdd shows only when suggestions exist, and
 * CanNew shows only when new associates are allowed and there are none, so the two are never
 * visible together. Each property is recomputed on every read, and nothing raises change
 * notifications.
 */
using System.Collections.Generic;
using System.Windows;

namespace LorroRix
{
    public class SuspiciousEmailAddress
    {
        #region Public Enums
        public enum LinkedToCaseTypes
        {
            NotLinkedToCase = 0,
            LinkedToCase = 1,
            All = 2
        }

        public enum PreferredSortOrder
        {
            Ascending = 0,
            Descending = 1
        }
        #endregion

        #region Public Members
        public List<CaseAssociateSuggestion> oSuggestions;
        public List<AssociateName> AssociateNames;
        /// <summary>
        /// Defaults to false, which keeps CanNew collapsed whatever the suggestion list holds.
        /// </summary>
        public bool AllowNewAssociate = false;
        #endregion

        #region Private Members
        /// <summary>
        /// Null until Address is set; the property stores and returns the value unchanged.
        /// </summary>
        private string msAddress = null;
        #endregion

        public Visibility CanAddClientContact
        {
            get
            {
                // Follows the shared Globals.CanAddClientContact flag. Collapsed, unlike Hidden,
                // also frees the element's layout space.
                if (Globals.CanAddClientContact)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility CanAdd
        {
            get
            {
                // A null list and an empty list are treated alike: both collapse the add option.
                if (oSuggestions == null)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    if (oSuggestions.Count == 0)
                    {
                        return Visibility.Collapsed;
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                }
            }
        }

        public Visibility CanNew
        {
            get
            {
                // Example: with AllowNewAssociate true, an empty or null list gives Visible, and
                // one suggestion gives Collapsed. That is exactly when CanAdd turns Visible.
                if (!AllowNewAssociate)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    if (oSuggestions == null)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        if (oSuggestions.Count == 0)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        public string Address
        {
            get
            {
                return msAddress;
            }
            set
            {
                msAddress = value;
            }
        }
    }
}
