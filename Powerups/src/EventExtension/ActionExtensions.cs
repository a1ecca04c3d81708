using System;

namespace EventExtension
{
	/// <summary>
	/// Raises an event, doing nothing when no one listens.
	/// </summary>
	public static class ActionExtensions
	{
		public static void Fire(this Action action)
		{
			if (action != null)
			{
				action();
			}
		}
		
		public static void Fire<T>(this Action<T> action, T value)
		{
			if (action != null)
			{
				action(value);
			}
		}
	}
}
