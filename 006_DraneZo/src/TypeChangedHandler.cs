/*
 * Event delegate that receives the sender and the System.Type involved.
 */
using System;
using System.Resources;
using DraneZo;

internal delegate void TypeChangedHandler(object sender, System.Type type);
