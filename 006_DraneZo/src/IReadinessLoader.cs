/*
 * Adds a source, a settable ready flag and a ready callback.
 */
using System;

interface IReadinessLoader : ICssStyleSheet, INode2
{

    void SetSource(string source);

    bool IsReady { get; set; }
    void OnReady(Action callback);
}
