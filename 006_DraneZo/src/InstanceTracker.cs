/*
 * A single static list of InstanceTracker objects, shared by all code.
 */
using System.Collections.Generic;

internal class InstanceTracker
{
    public static readonly List<InstanceTracker> Instances = new List<InstanceTracker>();
}
