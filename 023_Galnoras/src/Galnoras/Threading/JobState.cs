/*
 * Threading job states: Pending 0, Running 1, Finising 2, Finished 3.
 */
namespace Galnoras.Threading
{
    public enum JobState
    {
        Pending = 0,

        Running = 1,

        Finising = 2,

        Finished = 3
    }
}
