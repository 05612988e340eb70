/*
 * Job origin codes: Api 0, Email 1, Website 2.
 */
namespace Galnoras.Common
{
    public enum JobSource
    {
        Api = 0,
        Email = 1,
        Website = 2
    }
}
