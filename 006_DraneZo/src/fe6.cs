/*
 * Handler notified with a sender and a Type when a type changes.
 */
using System;

internal delegate void TypeChangedHandler(object sender, Type type);
