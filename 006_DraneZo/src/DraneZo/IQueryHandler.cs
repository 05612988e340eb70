/*
 * Contract with two methods that each map an eeg argument to an xce result.
 */
#nullable disable

namespace DraneZo;

internal interface IQueryHandler
{
  xce Query(eeg arg0);

  xce QueryDefault(eeg arg0);
}
