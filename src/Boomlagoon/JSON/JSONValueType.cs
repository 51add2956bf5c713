using System;

namespace Boomlagoon.JSON
{
	/// <summary>
	/// The types that a JSON item can be.
	/// </summary>
	public enum JSONValueType
	{
		String,
		Number,
		Object,
		Array,
		Boolean,
		/// <summary>
		/// Null is its own kind, so a JSON null is kept apart from a missing key.
		/// </summary>
		Null
	}
}
