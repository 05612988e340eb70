/*
 * Declares a single read of SignupsPerDay records as an array.
 */
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ISignupsPerDayService
    {
        SignupsPerDay[] GetSignupsPerDay();
    }
}
