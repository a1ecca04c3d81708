using System;

namespace Utils
{
	/// <summary>
	/// Gives the current date and time.
	/// </summary>
	public interface IDateTimeProvider
	{
		DateTime Now { get; }
	}
}
