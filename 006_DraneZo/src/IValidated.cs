/*
 * Generic contract, for reference types only, with a single Validate call.
 */
using System.Xml.Schema;
internal interface IValidated<T> where T : class
{
    void Validate();
}
