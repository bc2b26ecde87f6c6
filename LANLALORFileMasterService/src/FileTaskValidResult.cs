namespace LANLALOR.FileMasterService
{
	/// <summary>
	/// Task validation result
	/// </summary>
	public struct FileTaskValidResult
	{
		/// <summary>
		/// Three independent flags; nothing here forces only one to be true.
		/// </summary>
		public bool ValidSuccess;
		public bool IsTaskComplete;
		public bool IsError;
	}
}
