/*
 * Holds retry settings and three strings with preset defaults. The parameterized constructor also
 * starts retryCount at the limit, while the default constructor leaves it at 0.
 */
using System.Collections.Immutable;
using System.Drawing.Imaging;
using System.Text;

internal sealed class SessionOptions
{
public int retryCount;

public int retryLimit = 10;

public string location = StringDecoder2 . GetString(1580728209);

public string firstValue = StringDecoder2 . GetString(1580714667);

public string secondValue = StringDecoder2 . GetString(1580714667);
public SessionOptions() {
}
public SessionOptions(int limit, string locationValue, string first, string second) {
retryLimit = limit;
location = locationValue;
firstValue = first;
secondValue = second;
retryCount = retryLimit;
}}
