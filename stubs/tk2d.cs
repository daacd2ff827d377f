// Stand-in for the 2D Toolkit (tk2d) sprite, text and UI button classes: only the members that the game
// calls and that the example host wires and reads. Nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public string spriteName;
	public Color color = new Color(1, 1, 1);

	public void SetSprite(string name) {
		spriteName = name;
	}
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = string.Empty;
}

/// <summary>
/// A tap raises OnClickUIItem and sends the wired message to its target, as the scene's button wiring does.
/// </summary>
public class tk2dUIItem : MonoBehaviour {
	public event System.Action<tk2dUIItem> OnClickUIItem;
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName;

	public void Click() {
		if (OnClickUIItem != null) {
			OnClickUIItem(this);
		}
		if (sendMessageTarget != null) {
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
		}
	}
}
