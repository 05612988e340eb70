/*
 * Reports an encoding both by name and as a System.Text.Encoding instance.
 */
using System.Text;

internal interface IEncodingProvider {
    string GetEncodingName();
    System.Text.Encoding GetEncoding();
}
