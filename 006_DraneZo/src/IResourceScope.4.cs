/*
 * Extends qom with IDisposable and a GetResource accessor that returns an IPlaybackTrack, so
 * holders should dispose the scope when they are done with it.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IResourceScope : qom, System.IDisposable
{
    IPlaybackTrack GetResource();
}
