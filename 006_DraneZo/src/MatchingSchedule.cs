/*
 * Abstract schedule whose subclasses decide whether an ifz source matches.
 */
using DraneZo;

internal abstract class MatchingSchedule : ScheduleBase
{
    public abstract bool Matches(ifz source);
}
