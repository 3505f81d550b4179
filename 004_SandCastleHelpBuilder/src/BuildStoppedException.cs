using System;

namespace SandCastleHelpBuilder
{
	/// <summary>
	/// This is used to stop processing in the build process.
	/// </summary>
	class BuildStoppedException : Exception
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public BuildStoppedException()
		{
		}
	}
}
