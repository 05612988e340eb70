/*
 * Event delegate taking a sender and System.IO ErrorEventArgs.
 */
using System.IO;

internal delegate void ProgressHandler(object sender, ErrorEventArgs args);
