/*
 * Holds three text-replacement settings: whether the search text is a regular expression, what to
 * do when a character has no glyph, and whether to replace the first match or all matches. Each
 * setter raises an internal change event after storing its value. The defaults are regex off,
 * UseStandardFont and ReplaceFirst. Listeners subscribe only through AddChangeHandler and
 * RemoveChangeHandler.
 */
using System;

namespace DraneZo.Facades
{
	public sealed class ReplaceTextStrategy
	{
		public enum NoCharacterAction
		{
			ThrowException,
			UseStandardFont,
			ReplaceAnyway
		}

		public enum Scope
		{
			ReplaceFirst,
			ReplaceAll
		}

		private bool m_isRegularExpressionUsed;

		private NoCharacterAction m_NoCharacterBehavior = NoCharacterAction.UseStandardFont;

		// Event: replacement strategy changed
		private EventHandler _replacementStrategyChanged;

		/// <summary>
		/// Left at the enum default, which is ReplaceFirst because it is the first member.
		/// </summary>
		private Scope m_replaceScope;

		/// <summary>
		/// Adds a handler without a lock. If another thread replaces the delegate between the read
		/// and the CompareExchange, the loop retries with the new value, so concurrent
		/// subscriptions are not lost.
		/// </summary>
		internal void AddChangeHandler(EventHandler handler)
		{
			EventHandler eventHandler = _replacementStrategyChanged;
			EventHandler value;
			EventHandler comparand;
			do
			{
				comparand = eventHandler;
				value = (EventHandler)Delegate.Combine(comparand, handler);
				eventHandler = System.Threading.Interlocked.CompareExchange(ref _replacementStrategyChanged, value, comparand);
			}
			while (eventHandler != comparand);
		}

		/// <summary>
		/// Works like AddChangeHandler but removes the handler. Removing a handler that was never
		/// added leaves the delegate unchanged.
		/// </summary>
		internal void RemoveChangeHandler(EventHandler handler)
		{
			EventHandler eventHandler = _replacementStrategyChanged;
			EventHandler value;
			EventHandler comparand;
			do
			{
				comparand = eventHandler;
				value = (EventHandler)Delegate.Remove(comparand, handler);
				eventHandler = System.Threading.Interlocked.CompareExchange(ref _replacementStrategyChanged, value, comparand);
			}
			while (eventHandler != comparand);
		}

		public bool IsRegularExpressionUsed
		{
			get
			{
				return m_isRegularExpressionUsed;
			}
			set
			{
				m_isRegularExpressionUsed = value;
				// The event fires on every assignment, even when the value does not change. With
				// no subscribers, the null-conditional call does nothing.
				_replacementStrategyChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public NoCharacterAction NoCharacterBehavior
		{
			get
			{
				return m_NoCharacterBehavior;
			}
			set
			{
				m_NoCharacterBehavior = value;
				_replacementStrategyChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public Scope ReplaceScope
		{
			get
			{
				return m_replaceScope;
			}
			set
			{
				m_replaceScope = value;
				_replacementStrategyChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
