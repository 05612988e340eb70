/*
 * Animation timing contract covering duration, frame count, looping, repeats, index and priority,
 * with context-taking overloads for duration and repeats.
 */
namespace DraneZo
{
    internal interface IAnimationTiming
    {
        double GetDuration();
        double GetDuration(IBase context);
        int GetFrameCount();
        bool IsLooping();
        int GetRepeatCount();
        int GetRepeatCount(IBase context);
        void SetIndex(int index);
        int GetPriority();
    }
}
