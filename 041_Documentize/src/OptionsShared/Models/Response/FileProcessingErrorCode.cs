/*
 * Processing outcome codes: OK is zero; NoSearchResults flags an empty search.
 */
namespace Documentize.OptionsShared.Models.Response;

public enum FileProcessingErrorCode
{
    OK = 0,
    NoSearchResults = 10001,
}
