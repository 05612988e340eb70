/*
 * Turns date and time values into formatted results and rewrites date pattern text before it is
 * tokenized. DateTime values and numeric serials meet in ConvertDateTime, which asks the base
 * formatter for a DateTime result and marks it when the serial is negative. Other value types go
 * straight to the base. ProcessPattern runs two passes: ParseTokens normalizes letters, tells
 * minutes from months and applies language-dependent substitutions, then ReadToken emits the final
 * tokens.
 */
using System;
using System.Text;
abstract class DateFormatBase : FormatterBase
{


    internal DateFormatBase(ColorParser locale, string replacement) : base(locale, replacement)
    {
    }


    /// <summary>
    /// Int32 is widened to double so integer and fractional serials share FormatSerial; when the
    /// base returns category None for any other type, WriteValue fills that result before it is
    /// returned.
    /// </summary>
    public override FormatResult BindTyped(SectionMarkerSettings context, TypeCode type, object value)
    {
        switch (type) {
            case TypeCode.DateTime:
		        return FormatDate(context, (DateTime)value);
            case TypeCode.Int32:
                return FormatSerial(context, (double)(int)value);
            case TypeCode.Double:
                return FormatSerial(context, (double)value);
            default:
        		FormatResult obj = base.BindTyped(context, type, value);
            	if (obj.myp() != CellFormatCategory.None){
            		return obj;
            	}
                else
					this.WriteValue(value, type, obj);
                return obj;
        }
    }


    internal virtual FormatResult ConvertDateTime(SectionMarkerSettings context, DateTime dateTimeValue, double doubleValue, bool convertTime) 
    {
        FormatResult dateTime = base.BindTyped(context, TypeCode.DateTime, dateTimeValue);

        // A result the base already categorized is returned untouched, so the negative-serial
        // marker below applies only to an uncategorized result; for example, a serial of -1 then
        // gets context.Marker() through bxl.
        if(dateTime.myp() != CellFormatCategory.None)
        {
            return dateTime;
        }

        if(doubleValue < 0 && AllowsPositiveOffset())
        {
            dateTime.bxl(context.Marker());
            return dateTime;
        }       

        return dateTime;
    }


    private FormatResult FormatDate(SectionMarkerSettings context, DateTime value)
    {
        // The serial is computed only for subclasses that override UsesDateBase to true; the
        // default passes 0, which never triggers the negative marker.
        double doubleValue = UsesDateBase() ? this.ToSerialNumber(value) : 0;
        return ConvertDateTime(context, value, doubleValue, true);
    }


    private FormatResult FormatSerial(SectionMarkerSettings context, Double value)
    {

        // Negative serials, or any serial when AllowsPositiveOffset is false, map to
        // DateTime.MinValue; the original double still goes on, so ConvertDateTime can see that it
        // is negative.
        DateTime dateTime = ((AllowsPositiveOffset() && (value >= 0)) ? this.ToSerialDate(value) : DateTime.MinValue);
        return ConvertDateTime(context, dateTime, value, true);
    }
    


    protected void ProcessPattern(char[] sbuffer, int index, int end, StringBuilder result)
    {

        ParseTokens(sbuffer, index, end, result);
        
        // The first-pass text becomes the new input and result is cleared, so the second pass
        // reads only normalized output; each ReadToken call returns the index after the token it
        // consumed.
        sbuffer = result.ToString().ToCharArray();
        result.Length = 0;
        
        index = 0;
        end = sbuffer.Length;
        while (index < end){
            index = ReadToken(sbuffer, index, end, result);
        }
    }


    protected void ParseTokens(char[] sbuffer, int index, int end, StringBuilder result)
    {
        // hourStrCount is reused: -1 when no month run is pending, the start index of an M run
        // while it is counted, its length right after, and then the position in result of an M or
        // MM run whose meaning is still open.
        int hourStrCount = -1;
                    
        // Last date or time letter seen, which decides whether a following M run means minutes.
        char hourUnique = ' ';
        
        // Set once a run has been resolved as minutes by seconds or by a bracketed [m]; after
        // that, M runs following seconds stay months.
        bool asRo = false;
        while ( index < end ) {
            switch ( sbuffer[index] ) {
	            case 'Y':
	            case 'y':
	                hourStrCount = -1;
	                result.Append('y');
	                hourUnique = 'y';
	                break;
	
	            case 'D':
	            case 'd':
	                hourStrCount = -1;
	                result.Append('d');
	                hourUnique = 'd';
	                break;
	
	            case 'H':
	            case 'h':
	                hourStrCount = -1;
	                hourUnique = sbuffer[index];
	                result.Append(sbuffer[index]);
	                break;
	
	            case 'S':
	            case 's': {
	                // Seconds show that a pending M or MM run was minutes, so it is lowered in
	                // place; for "mm:ss" the run is first written as MM with hourStrCount 0, and
	                // the first s turns it into mm.
	                if (hourStrCount > -1) {
	                    int cnt = result.Length;
	                    for (int i = hourStrCount; i < cnt; i++) {
	                        if (result[i] != 'M') {
	                            break;
	                        }
	                        result[i] = 'm';
	                    }
	                    hourStrCount = -1;
	                    asRo = true;
	                }
	                hourUnique = 's';
	                result.Append('s');
	                break;
	            }
	
	            case 'M':
	            case 'm':
	                
		            // An M preceded by a/A and followed by /, p/P and m/M ends an AM/PM marker;
		            // those four characters are copied unchanged so they are not read as months.
		            if(index > 0 && (index+3) < end && sbuffer[index+1] == '/'){
		            	if (sbuffer[index-1] == 'a' || sbuffer[index-1] == 'A'){
	                    	if (sbuffer[index+2] == 'p' || sbuffer[index+2] == 'P'){
	                    		if (sbuffer[index+3] == 'm' || sbuffer[index+3] == 'M'){
				            		result.Append(sbuffer,index,4);
				            		index = index+4;
				            		continue;
	                    		}
	                    	}
	                    }
		            }
	                hourStrCount = index;
	                index++;
	                for (; index < end; index++) {
	                    char ch = sbuffer[index];
	                    if (ch != 'M' && ch != 'm') {
	                        break;
	                    }
	                }
	                // The run length picks the output: 1 or 2 letters may be minutes, 3 gives MMM,
	                // 5 gives MMMMM, and 4 or 6 and more give MMMM.
	                hourStrCount = index - hourStrCount;
	                int hourStrLen = hourStrCount;
	                switch (hourStrLen) {
	                    case 1 :
	                    case 2: {
	                        char uniqueChar = 'M';
	                        bool addCnt = false;
	                        // After an hour letter the run is minutes, as in "h:mm"; after seconds
	                        // it is minutes unless asRo is already set; otherwise it is written as
	                        // months and its position kept so a later seconds letter can correct
	                        // it.
	                        switch (hourUnique) {
	                            case 'H':
	                            case 'h':
	                                uniqueChar = 'm';
	                                addCnt = true;
	                                break;
	                            
	                            case 's':
	                                if (!asRo) {
	                                    uniqueChar = 'm';
	                                }
	                                addCnt = true;
	                                break;
	                        }
	                        for (int i = 0; i < hourStrLen; i++) {
	                            result.Append(uniqueChar);
	                        }
	                        hourStrCount = addCnt ? -1 : result.Length - hourStrLen;
	                        continue;
	                    }
	                    case 3:
	                        hourStrCount = -1;
	                        result.Append("MMM");
	                        continue;
	                    case 5:
	                        hourStrCount = -1;
	                        result.Append("MMMMM");
	                        continue;
	                    default:
	                        hourStrCount = -1;
	                        result.Append("MMMM");
	                        continue;
	                }
	
	            // A bracketed element is copied by CopyToken; [h] first records an hour letter and
	            // [m] first sets asRo.
	            case '[': {
	                if (index + 1 < end) {
	                    char nextHourCh = sbuffer[index + 1];
	                    switch (nextHourCh) {
	                        case 'H':
	                        case 'h':
	                            hourUnique = sbuffer[index + 1];
	                            break;
	
	                        case 'M':
	                        case 'm':
	                            asRo = true;
	                            break;
	
	                        default:
	                            break;
	                    }
	                }
	                index = CopyToken(sbuffer, index, end, result);
	                continue;
	            }
	            case 'G':
	            case 'g': {
	                if ( LcidConverter.IsSamePrimaryLanguage(16, source.GetHost().ngb())) {
	                    result.Append('d');
	                    break;
	                }
	                result.Append(sbuffer[index]);
	                break;
	            }
	            case 'T': {
	                if ( LcidConverter.IsSamePrimaryLanguage(7, source.GetHost().ngb())) {
	                    result.Append('d');
	                    break;
	                }
	                result.Append(sbuffer[index]);
	                break;
	            }
	            case 'J': {
	                if ( LcidConverter.IsSamePrimaryLanguage(7, source.GetHost().ngb())) {
	                    result.Append('y');
	                    break;
	                }
	                result.Append(sbuffer[index]);
	                break;
	            }
	            case 'B':
	            case 'b': {
	                if ( LcidConverter.IsSamePrimaryLanguage(30, source.GetHost().ngb())) {
	                    result.Append('y');
	                    break;
	                }
	                result.Append(sbuffer[index]);
	                break;
	            }
	            case '\u0E14': {
	                if ( LcidConverter.IsSamePrimaryLanguage(30, source.GetHost().ngb())) {
	                    result.Append('M');
	                    break;
	                }
	                result.Append(sbuffer[index]);
	                break;
	            }
	            case 'E':
	            case 'e': {
	                // A whole run of E/e letters collapses to one string from StringTable2.fmp;
	                // the R/r case below does the same for codes 17 and 2052 and otherwise keeps
	                // the letter.
	                result.Append(StringTable2.fmp(1901460784));
	                index++;
	                    
	                while(index < end && (sbuffer[index] == 'e' || sbuffer[index] == 'E'))
	                    index ++;
	                continue;
	            }
	            case 'R':
	            case 'r': {
	                if ( LcidConverter.IsSamePrimaryLanguage(17, source.GetHost().ngb()) || LcidConverter.IsSamePrimaryLanguage(2052, source.GetHost().ngb())) {
	                    result.Append(StringTable2.fmp(1901460784));
	                    index++;
	                    
	                    while(index < end && (sbuffer[index] == 'r' || sbuffer[index] == 'R'))
	                        index ++;
	                    continue;
	                }
	                else
	                    result.Append(sbuffer[index]);
	                break;
	            }
	            // CopyToken returns the index to continue from, so the shared index++ below is
	            // skipped.
	            default:
	                index = CopyToken(sbuffer, index, end, result);
	                continue;
            }
            index++;
        }
    }

    /// <summary>
    /// '/' becomes the string from source.GetHost().ngc().dds(), the listed letters pass through
    /// one character at a time, and anything else goes to base.ReadToken, which returns the next
    /// index.
    /// </summary>
    protected override int ReadToken(char[] sbuffer, int index, int end, StringBuilder result)
    {
        switch (sbuffer[index]) {
            case '/':
                result.Append(source.GetHost().ngc().dds());
                index++;
                break;
            case 'G':
            case 'H':
            case 'd':
            case 'h':
            case 'g':
            case 'm':
            case 's':
            case 'y':
            case 'M':
                result.Append(sbuffer[index]);
                index++;
                break;
            default:
                index = base.ReadToken(sbuffer, index, end, result);
                break;
        }
        return index;
    }

    /// <summary>
    /// Default false, so FormatDate skips the serial conversion.
    /// </summary>
    public virtual bool UsesDateBase()
    {
      return false;
    }


    /// <summary>
    /// Default true: non-negative serials are converted to dates and negative ones get the marker.
    /// </summary>
    public virtual bool AllowsPositiveOffset()
    {
      return true;
    }

public override CellFormatCategory GetSourceName()
    {
        return CellFormatCategory.DateTime;
    }
}
