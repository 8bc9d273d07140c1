using System;
using Com.Peltaria.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Com.PritaRix.MessageBox
{
	/// <summary>
	/// One message box: a full-screen panel with a title, a message and the YES, NO and OK
	/// buttons, under a parent object that holds its canvas. While shown it sits on the back
	/// stack, so the back key closes it as NO (YES_NO) or OK.
	/// </summary>
	public class MessageBoxController : MonoBehaviour
	{
		/// <summary>
		/// Raised when a box appears, with the stack entry that closes it.
		/// </summary>
		public static Action<BackButtonObject> onMessageBoxShown;

		/// <summary>
		/// Raised when a box is taken away by anything but the back key.
		/// </summary>
		public static Action<BackButtonObject> onMessageBoxRemoved;

		private const int SORTING_ORDER = 100;

		/// <summary>
		/// The title line.
		/// </summary>
		public Text title;
		/// <summary>
		/// The message text.
		/// </summary>
		public Text message;
		/// <summary>
		/// Shown for YES_NO; answers YES.
		/// </summary>
		public Button yesButton;
		/// <summary>
		/// Shown for YES_NO; answers NO.
		/// </summary>
		public Button noButton;
		/// <summary>
		/// Shown for OK; answers OK.
		/// </summary>
		public Button okButton;

		private MessageBoxData messageBoxData;
		private bool isShown;
		private bool areButtonsWired;

		/// <summary>
		/// Builds a box in code: a parent "MessageBox" with its canvas, and under it the panel
		/// "MessageBoxController" with the texts "Title" and "Message" and the buttons "YES", "NO"
		/// and "OK".
		/// </summary>
		public static MessageBoxController Create()
		{
			GameObject parent = new GameObject("MessageBox", typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster));
			parent.GetComponent<Canvas>().sortingOrder = SORTING_ORDER;

			GameObject panel = new GameObject("MessageBoxController", typeof(RectTransform), typeof(Image));
			panel.transform.SetParent(parent.transform, false);
			MessageBoxController messageBoxController = panel.AddComponent<MessageBoxController>();
			messageBoxController.title = CreateText(panel.transform, "Title");
			messageBoxController.message = CreateText(panel.transform, "Message");
			messageBoxController.yesButton = CreateButton(panel.transform, "YES");
			messageBoxController.noButton = CreateButton(panel.transform, "NO");
			messageBoxController.okButton = CreateButton(panel.transform, "OK");
			Debug.Log("MessageBoxController created");
			return messageBoxController;
		}

		private static Text CreateText(Transform parent, string name)
		{
			GameObject textObject = new GameObject(name, typeof(RectTransform), typeof(Text));
			textObject.transform.SetParent(parent, false);
			return textObject.GetComponent<Text>();
		}

		private static Button CreateButton(Transform parent, string name)
		{
			GameObject buttonObject = new GameObject(name, typeof(RectTransform), typeof(Image), typeof(Button));
			buttonObject.transform.SetParent(parent, false);
			CreateText(buttonObject.transform, "Text").text = name;
			return buttonObject.GetComponent<Button>();
		}

		/// <summary>
		/// Fills the box, shows the buttons of its type and, the first time, puts it on the back
		/// stack. A modal box blocks taps on everything behind it.
		/// </summary>
		public void Show(MessageBoxData messageBoxData, bool isModal)
		{
			Debug.Log("MessageBox Show : " + messageBoxData.Title + " : " + messageBoxData.Message + " : " + messageBoxData.MessageBoxType);
			this.messageBoxData = messageBoxData;
			WireButtons();

			title.text = messageBoxData.Title;
			message.text = messageBoxData.Message;
			yesButton.gameObject.SetActive(messageBoxData.MessageBoxType == MessageBoxType.YES_NO);
			noButton.gameObject.SetActive(messageBoxData.MessageBoxType == MessageBoxType.YES_NO);
			okButton.gameObject.SetActive(messageBoxData.MessageBoxType == MessageBoxType.OK);
			GetComponent<Image>().raycastTarget = isModal;
			transform.localEulerAngles = new Vector3(0f, 0f, messageBoxData.Flip ? 180f : 0f);

			if (!isShown)
			{
				isShown = true;
				if (onMessageBoxShown != null)
				{
					onMessageBoxShown(new BackButtonObject { GameObject = gameObject, IsDestructionNeeded = false });
				}
			}
		}

		private void WireButtons()
		{
			if (areButtonsWired)
			{
				return;
			}

			areButtonsWired = true;
			yesButton.onClick.AddListener(() => OnButtonClicked(MessageBoxEvent.YES));
			noButton.onClick.AddListener(() => OnButtonClicked(MessageBoxEvent.NO));
			okButton.onClick.AddListener(() => OnButtonClicked(MessageBoxEvent.OK));
		}

		/// <summary>
		/// A button closes the box (taking it off the back stack) before the callback runs, so the
		/// callback may show the next box.
		/// </summary>
		private void OnButtonClicked(MessageBoxEvent messageBoxEvent)
		{
			Debug.Log("MessageBox Clicked : " + messageBoxEvent);
			if (!isShown)
			{
				return;
			}

			isShown = false;
			if (onMessageBoxRemoved != null)
			{
				onMessageBoxRemoved(new BackButtonObject { GameObject = gameObject, IsDestructionNeeded = false });
			}
			Close(messageBoxEvent);
		}

		/// <summary>
		/// The back stack closes the box by deactivating it; a box destroyed by code or by a scene
		/// change stays active itself, so it gives no answer.
		/// </summary>
		private void OnDisable()
		{
			if (isShown && !gameObject.activeSelf)
			{
				Debug.Log("MessageBox closed by back key");
				isShown = false;
				Close(messageBoxData.MessageBoxType == MessageBoxType.YES_NO ? MessageBoxEvent.NO : MessageBoxEvent.OK);
			}
		}

		/// <summary>
		/// A box destroyed directly (by the board or the result screen) takes its parent with it.
		/// </summary>
		private void OnDestroy()
		{
			if (transform.parent != null)
			{
				Destroy(transform.parent.gameObject);
			}
		}

		private void Close(MessageBoxEvent messageBoxEvent)
		{
			// Hidden at once so a Show from the callback builds a new box instead of finding this one.
			GameObject parent = transform.parent.gameObject;
			parent.SetActive(false);
			Destroy(parent);
			if (messageBoxData.OnMessageBoxClicked != null)
			{
				messageBoxData.OnMessageBoxClicked(messageBoxEvent);
			}
		}
	}
}
