/*
 * Disposable byte-array transformer exposing its HashComputer settings and algorithm name.
 */
using System;

internal interface ITokenProtector : IDisposable
{
	byte[] Transform(byte[] data);

	HashComputer GetSettings();

	string GetAlgorithmName();
}
