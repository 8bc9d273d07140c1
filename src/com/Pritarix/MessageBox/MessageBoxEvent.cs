namespace Com.PritaRix.MessageBox
{
	/// <summary>
	/// The button that closed a message box. Pressed_OK is another name for OK.
	/// </summary>
	public enum MessageBoxEvent
	{
		YES,
		NO,
		OK,
		Pressed_OK = OK
	}
}
