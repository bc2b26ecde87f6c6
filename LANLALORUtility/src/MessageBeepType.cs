namespace LANLALOR.Utility
{
	/// <summary>
	/// MessageBeep に渡す音の種類です。
	/// </summary>
	public enum MessageBeepType : uint
	{
		MB_ICONASTERISK = 0x40,
	}
}
