using System;

namespace Com.PritaRix.MessageBox
{
	/// <summary>
	/// What a message box shows and whom it tells which button closed it.
	/// </summary>
	public class MessageBoxData
	{
		/// <summary>
		/// The title line.
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// The message text.
		/// </summary>
		public string Message { get; set; }

		/// <summary>
		/// Which buttons the box shows.
		/// </summary>
		public MessageBoxType MessageBoxType { get; set; }

		/// <summary>
		/// Called once with the button that closed the box (NO or OK when the back key closed it).
		/// </summary>
		public Action<MessageBoxEvent> OnMessageBoxClicked { get; set; }

		/// <summary>
		/// Turns the box upside down, for a player on the far side of the board.
		/// </summary>
		public bool Flip { get; set; }
	}
}
