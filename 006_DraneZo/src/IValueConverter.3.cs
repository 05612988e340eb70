/*
 * Turns a kop into bytes, an object, a jek or a string; the last two conversions also take a
 * string and a double.
 */
using System;

interface IValueConverter
{
    
    byte[] ToBytes(kop p0);
    
    object ToObject(kop p0);
    
    jek Convert(kop p0, string p1, double p2);
    
    string ConvertToString(kop p0, string p1, double p2);
}
