/*
 * Declares the logging contract. Callers trace method entry and exit, and log info, debug, warning
 * and error messages tagged with the caller's Type. Messages can take string or string-array
 * parameters, exceptions and numeric error codes. The contract also covers a check for whether
 * debug is enabled and dumps of a dictionary or of a serializable object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galtarix.PRINOLOR.ImportConnector.Config.Logging
{
	public interface ILogger
	{
		/// <summary>
		/// With a single string argument, C# chooses the plain string overload over the params
		/// overload, because the normal form wins over the expanded form.
		/// </summary>
		void DebugEntry(Type type, string method, params string[] param);
		void DebugEntry(Type type, string method, string param);
		void DebugEntry(Type type, string method);

		/// <summary>
		/// Unlike DebugEntry, this string[] is not params, so callers must pass an explicit array.
		/// </summary>
		void DebugExit(Type type, string method, string[] param);
		void DebugExit(Type type, string method);

		void LogInfo(Type type, string text);
		void LogInfo(Type type, string text, params string[] param);
		void LogInfo(Type type, string text, string param);

		void LogDebug(Type type, string text);
		void LogDebug(Type type, string text, params string[] param);
		void LogDebug(Type type, string text, string param);

		void LogError(Type type, string text);
		void LogError(Type type, string text, params string[] param);
		void LogError(Type type, string text, string param);
		void LogError(Type type, string text, Exception ex);
		void LogError(Type type, string text, string[] param, Exception ex);
		void LogError(Type type, string text, string param, Exception ex);

		void LogWarning(Type type, string text);
		void LogWarning(Type type, string text, string param);

		/// <summary>
		/// Lets a caller check whether debug is enabled before composing arguments for LogDebug or
		/// DumpValues.
		/// </summary>
		bool IsDebugEnabled();

		void DumpValues(Type type, IDictionary<string, string> list, string message);
		void DumpSerializable(Type callerType, object instance, Type instanceType, string message);

        #region non-flexible logging functions with error codes

        /// <summary>
        /// Every overload in this region takes the int errorCode as its last argument, and none of
        /// them has a params form.
        /// </summary>
        void LogInfo(Type type, string text, int errorCode);
	    void LogInfo(Type type, string text, string param, int errorCode);

        void LogError(Type type, string text, string param, Exception ex, int errorCode);
        void LogError(Type type, string text, Exception ex, int errorCode);
        void LogError(Type type, string text, int errorCode);
        void LogError(Type type, string text, string param, int errorCode);

        void LogWarning(Type type, string text, string param, int errorCode);
        void LogWarning(Type type, string text, int errorCode);
        #endregion
    }
}
