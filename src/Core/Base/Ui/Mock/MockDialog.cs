using UnityEngine;

namespace Ixdalor.Core.Base.Ui.Mock
{
	/// <summary>
	/// A plain dialog for development: a box in the middle of the screen with a message and an
	/// OK button that closes it.
	/// </summary>
	public class MockDialog : MonoBehaviour
	{
		string message;
		int width;
		int height;
		Color color;

		/// <summary>
		/// Shows message in a box of the given size, in the given colour, on a new GameObject.
		/// </summary>
		public static void ShowDialog (string message, int width, int height, Color color)
		{
			MockDialog dialog = new GameObject ("MockDialog").AddComponent<MockDialog> ();
			dialog.message = message;
			dialog.width = width;
			dialog.height = height;
			dialog.color = color;
		}

		void OnGUI ()
		{
			Rect rect = new Rect ((Screen.width - width) / 2, (Screen.height - height) / 2, width, height);
			Color previous = GUI.color;
			GUI.color = color;
			GUI.Box (rect, message);
			GUI.color = previous;
			if (GUI.Button (new Rect (rect.x + (width - 80) / 2, rect.y + height - 30, 80, 24), "OK")) {
				Object.Destroy (gameObject);
			}
		}
	}
}
