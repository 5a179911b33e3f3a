using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Play screen UI on the GameController object.
/// </summary>
public class GamePlayUIController : MonoBehaviour {
	public GameObject insPanel;
	public Text insText;

	// Shows the instruction panel with the given text.
	public void ShowInsText(string str) {
		insPanel.SetActive (true);
		insText.text = str;
	}
}
