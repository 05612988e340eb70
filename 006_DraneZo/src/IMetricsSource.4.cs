/*
 * Reads one value per call: a char, a SequenceItem, an its value, a double or an int. ReadCount is
 * a separate int read, apart from ReadInt.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IMetricsSource
{
    char ReadChar();

    SequenceItem ReadAdm();

    its ReadIts();

    double ReadDouble();

    int ReadInt();

    int ReadCount();
}
