/*
 * Dispatches a list of wwi commands from a bitmap source to an abhb target.
 */
using System.Collections.Generic;

internal interface ICommandSink
{
    void Dispatch(BitmapSource source, abhb target, List<wwi> commands);
}
