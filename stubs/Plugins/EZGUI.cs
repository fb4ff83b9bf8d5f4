// Stands in for the EZ GUI plug-in (Above and Beyond Software): the GUI controls the game's scripts touch, without drawing.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;

	// A tap on the button: calls the wired method by name, private ones too.
	public void Press()
	{
		Engine.Invoke(scriptWithMethodToInvoke, methodToInvoke);
	}
}

public class UIPanelBase : MonoBehaviour
{
	public int index;
}

public class UIPanelManager : MonoBehaviour
{
	public UIPanelBase[] panels = new UIPanelBase[0];
	int current;

	public UIPanelBase CurrentPanel
	{
		get { return panels.Length > 0 ? panels[current] : null; }
	}

	public void MoveForward()
	{
		if (current < panels.Length - 1)
			current++;
		Debug.Log("panel: " + name + " " + (CurrentPanel != null ? CurrentPanel.name : "none"));
	}
}

public class UIBtnChangePanel : MonoBehaviour
{
	public UIPanelManager panelManager;
}

public class UIStateToggleBtn : MonoBehaviour
{
	public int State;

	public void SetToggleState(int s) { State = s; }
}

public class UIScrollList : MonoBehaviour
{
	int shownItem;

	public int ShownItem { get { return shownItem; } }

	public void ScrollToItem(int index, float scrollTime)
	{
		shownItem = index;
	}
}

public class UIBistateInteractivePanel : MonoBehaviour
{
	public void Reveal()
	{
		Debug.Log("reveal: " + name);
	}
}

public class SpriteText : MonoBehaviour
{
	string text = "";

	public string Text
	{
		get { return text; }
		set { if (value != text) Debug.Log("text: " + name + " " + value); text = value; }
	}
}

public class UIManager : MonoBehaviour
{
	public Camera rayCamera;
	public EZCameraSettings[] uiCameras = { new EZCameraSettings() };
}

public class EZCameraSettings
{
	public Camera camera;
}
