/*
 * Translates text filter conditions between two forms. In the wildcard form, only Equal and
 * NotEqual appear, and asterisks at either end of the text mark where it must match. The other
 * form uses explicit BeginsWith, EndsWith and Contains operators and their negations.
 * ToSaveCriteria adds the asterisks and ToViewCriteria strips them. Both return null for a null or
 * non-string criteria and for operators they don't map.
 */
using System;

namespace Aspose.Cells
{
    internal class CustomTextFilterCriteria
    {
        internal string Criteria;
        internal FilterOperatorType OperatorType;

        internal CustomTextFilterCriteria(FilterOperatorType operatorType, string c)
        {
            this.OperatorType = operatorType;
            this.Criteria = c;
        }

        /// <summary>
        /// Examples under Equal: "*ab*" gives Contains "ab", "*ab" gives EndsWith "ab", and "ab*"
        /// gives BeginsWith "ab"; plain "ab" or a lone "*" gives null.
        /// </summary>
        internal static CustomTextFilterCriteria ToViewCriteria(FilterOperatorType operatorType, object o)
        {
            if (o == null || !(o is string)) return null;

            string str = (string)o;

            if (operatorType == FilterOperatorType.NotEqual)
            {
                // Under NotEqual, only text with asterisks at both ends maps, to NotContains, so
                // "ab*" gives null; "**" yields an empty criteria.
                if (str.Length >= 2 && str[0] == '*' && str[str.Length - 1] == '*')
                    return new CustomTextFilterCriteria(FilterOperatorType.NotContains, str.Substring(1, str.Length - 2));
            }
            else if (operatorType == FilterOperatorType.Equal)
            {
                if (str.Length >= 2)
                {
                    if (str[0] == '*')
                    {
                        if (str[str.Length - 1] == '*')
                            return new CustomTextFilterCriteria(FilterOperatorType.Contains, str.Substring(1, str.Length - 2));
                        return new CustomTextFilterCriteria(FilterOperatorType.EndsWith, str.Substring(1));
                    }
                    else if (str[str.Length - 1] == '*')
                    {
                        return new CustomTextFilterCriteria(FilterOperatorType.BeginsWith, str.Substring(0, str.Length - 1));
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Example: EndsWith "ab" becomes Equal "*ab" and NotContains "ab" becomes NotEqual "*ab*";
        /// operators outside the six cases, such as Equal itself, give null.
        /// </summary>
        internal static CustomTextFilterCriteria ToSaveCriteria(FilterOperatorType operatorType, object o)
        {
            if (o == null || !(o is string)) return null;

            string str = (string)o;

            switch (operatorType)
            {
                case FilterOperatorType.BeginsWith:
                    return new CustomTextFilterCriteria(FilterOperatorType.Equal, str + "*");
                case FilterOperatorType.NotBeginsWith:
                    return new CustomTextFilterCriteria(FilterOperatorType.NotEqual, str + "*");
                case FilterOperatorType.EndsWith:
                    return new CustomTextFilterCriteria(FilterOperatorType.Equal, "*" + str);
                case FilterOperatorType.NotEndsWith:
                    return new CustomTextFilterCriteria(FilterOperatorType.NotEqual, "*" + str);
                case FilterOperatorType.Contains:
                    return new CustomTextFilterCriteria(FilterOperatorType.Equal, "*" + str + "*");
                case FilterOperatorType.NotContains:
                    return new CustomTextFilterCriteria(FilterOperatorType.NotEqual, "*" + str + "*");
            }

            return null;
        }
    }
}
