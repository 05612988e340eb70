using System;


using DraneZo;

/// <summary>
/// The converter receives next, so it can hand a conversion off to the following converter.
/// </summary>
internal interface IObjectConverter
{
    object Convert(IOwnerContainer owner, Type type, wxc context, IObjectConverter next);
}
