using UnityEngine;

namespace Com.PritaRix.MessageBox
{
	/// <summary>
	/// Entry point for showing a message box.
	/// </summary>
	public static class MessageBox
	{
		/// <summary>
		/// Shows the data in the message box on screen, or in a new one when none is shown. A
		/// modal box takes every tap; a box that is not modal lets taps reach what is behind it.
		/// </summary>
		public static void Show(MessageBoxData messageBoxData, bool isModal)
		{
			MessageBoxController messageBoxController = Object.FindObjectOfType<MessageBoxController>();
			if (messageBoxController == null)
			{
				messageBoxController = MessageBoxController.Create();
			}

			messageBoxController.Show(messageBoxData, isModal);
		}
	}
}
