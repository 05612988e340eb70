/*
 * Turns a configured pattern into a comparer based on its leading and trailing asterisks; an
 * asterisk anywhere else is matched literally by EqualsComparer.
 */
using System;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.DestinationLookup
{
    class ComparerFactory
    {
        private const string WILDCARD = "*";

        public IParamComparer CreateComparer(string setting)
        {
            // Checked first because "*x*" also passes the single-side tests. "*ab*" becomes "ab",
            // and a lone "*" becomes an empty pattern that matches everything.
            if (setting.StartsWith(WILDCARD) && setting.EndsWith(WILDCARD))
            {
                if (setting.Length > 1)
                {
                    setting = setting.Substring(1, setting.Length - 2);
                }
                else
                {
                    setting = "";
                }

                return new LeftRightWildcardComparer(setting);

            }
            else if (setting.StartsWith(WILDCARD))
            {
                setting = setting.Substring(1);
                return new LeftWildcardComparer(setting);

            }
            else if (setting.EndsWith(WILDCARD))
            {
                setting = setting.Substring(0, setting.Length - 1);
                return new RightWildCardComparer(setting);
            }

            return new EqualsComparer(setting);

        }
    }
}
