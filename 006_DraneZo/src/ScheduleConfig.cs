using System;
using System.Collections.Generic;
using System.Xml.XPath;

internal sealed class ScheduleConfig : ScheduleBase, ITimeZoneProvider
{

    /// <summary>
    /// tz
    /// </summary>
    public System.TimeZoneInfo GetTimeZone()
    {
        return timeZone; 
    }
    
    /// <summary>
    /// tz
    /// </summary>
    public void SetTimeZone(System.TimeZoneInfo value)
    {
        timeZone = value; 
    }
    
    public System.Collections.Generic.IList<ActionBinder> GetItems()
    {
        // Returns the stored list itself, so changes callers make to it alter this object's items.
        return items; 
    }

    /// <summary>
    /// Stays null until SetTimeZone is called.
    /// </summary>
    private System.TimeZoneInfo timeZone;
    
    /// <summary>
    /// Created along with the object, so GetItems starts with an empty list rather than null.
    /// </summary>
    private System.Collections.Generic.IList<ActionBinder> items = new List<ActionBinder>(); 

    }
