/*
 * Converts StampIcon values to and from their member names, one string per member.
 * StampIconToString returns the exact name and throws for any value outside the fourteen members
 * it handles. ParseStampIcon accepts those same fourteen strings, matched case-sensitively, and
 * falls back to Draft for anything else. A string produced by the first method therefore always
 * parses back to the value it came from.
 */
using System;
using System.Text;
using System.Xml.XPath;

using DraneZo.Annotations;

/// <summary>
/// Converts StampIcon values to and from strings.
/// </summary>
internal sealed class StampIconConverter
{
	/// <summary>
	/// Converts to string.
	/// </summary>
	/// <param name="value">The value.</param>
	/// <returns>String.</returns>
	/// <exception cref="System.NotSupportedException"></exception>
	public static string StampIconToString(DraneZo.Annotations.StampIcon value)
	{
		// Only the fourteen named members are handled here. An integer cast to StampIcon that
		// matches none of them reaches the default branch. A new enum member needs a case here and
		// a matching branch in ParseStampIcon, or it will throw here and parse as Draft.
		switch (value)
		{
			case DraneZo.Annotations.StampIcon.Draft:
				return "Draft";
			case DraneZo.Annotations.StampIcon.Approved:
				return "Approved";
			case DraneZo.Annotations.StampIcon.Experimental:
				return "Experimental";
			case DraneZo.Annotations.StampIcon.NotApproved:
				return "NotApproved";
			case DraneZo.Annotations.StampIcon.AsIs:
				return "AsIs";
			case DraneZo.Annotations.StampIcon.Expired:
				return "Expired";
			case DraneZo.Annotations.StampIcon.NotForPublicRelease:
				return "NotForPublicRelease";
			case DraneZo.Annotations.StampIcon.Confidential:
				return "Confidential";
			case DraneZo.Annotations.StampIcon.Final:
				return "Final";
			case DraneZo.Annotations.StampIcon.Sold:
				return "Sold";

			case DraneZo.Annotations.StampIcon.Departmental:
				return "Departmental";
			case DraneZo.Annotations.StampIcon.ForComment:
				return "ForComment";
			case DraneZo.Annotations.StampIcon.ForPublicRelease:
				return "ForPublicRelease";
			case DraneZo.Annotations.StampIcon.TopSecret:
				return "TopSecret";

			// The message is obtained from StringDecoder2 rather than written as a literal, and
			// the value that failed is not passed into it.
			default:
				throw new NotSupportedException(StringDecoder2.GetString(1581219492));
		}
	}

    /// <summary>
    /// Parses the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>StampIcon represents the sting.</returns>
    public static StampIcon ParseStampIcon(string value)
    {
        // A null value skips the switch entirely and returns Draft, as does any string whose
        // length matches none of the cases.
        if (value != null)
            switch (value.Length)
            {
                // Narrows first by length, then by first character where one length holds several
                // names, and confirms with a full ordinal comparison. For example, "draft" has
                // length 5 but starts with 'd', so it matches no inner case and ends as Draft.
                // "Finals" has length 6, which has no case, so it also ends as Draft.
                case 5:
                    switch (value[0])
                    {
                        case 'D':
                            if (value == "Draft")
                                return StampIcon.Draft;
                            break;
                        case 'F':
                            if (value == "Final")
                                return StampIcon.Final;
                            break;
                    }
                    break;
                case 12:
                    switch (value[0])
                    {
                        case 'C':
                            if (value == "Confidential")
                                return StampIcon.Confidential;
                            break;
                        case 'D':
                            if (value == "Departmental")
                                return StampIcon.Departmental;
                            break;
                        case 'E':
                            if (value == "Experimental")
                                return StampIcon.Experimental;
                            break;
                    }
                    break;
                case 4:
                    switch (value[0])
                    {
                        case 'A':
                            if (value == "AsIs")
                                return StampIcon.AsIs;
                            break;
                        case 'S':
                            if (value == "Sold")
                                return StampIcon.Sold;
                            break;
                    }
                    break;
                case 8:
                    if (value == "Approved")
                        return StampIcon.Approved;
                    break;
                case 11:
                    if (value == "NotApproved")
                        return StampIcon.NotApproved;
                    break;
                case 7:
                    if (value == "Expired")
                        return StampIcon.Expired;
                    break;
                case 19:
                    if (value == "NotForPublicRelease")
                        return StampIcon.NotForPublicRelease;
                    break;
                case 10:
                    if (value == "ForComment")
                        return StampIcon.ForComment;
                    break;
                case 16:
                    if (value == "ForPublicRelease")
                        return StampIcon.ForPublicRelease;
                    break;
                case 9:
                    if (value == "TopSecret")
                        return StampIcon.TopSecret;
                    break;
            }
        // Draft is both a real result and the fallback. From the return value alone, a caller
        // cannot tell "Draft" apart from null, a name in the wrong case or an unknown name.
        return StampIcon.Draft;
    }
}
