/*
 * Queries for enabled and active state, with setters only for name and title.
 */
using System;

internal interface IStateFlags
{
    Boolean IsEnabled();

    Boolean IsActive();

    void SetName(string name);

    void SetTitle(string title);
}
