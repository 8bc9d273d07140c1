namespace Com.PritaRix.MessageBox
{
	/// <summary>
	/// The buttons a message box shows: OK alone, YES and NO, or none (a prompt that only goes
	/// away when the code removes it or the back key closes it).
	/// </summary>
	public enum MessageBoxType
	{
		OK,
		YES_NO,
		NONE
	}
}
