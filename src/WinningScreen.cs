using UnityEngine;

/// <summary>
/// Shown once, when the festival starts with the Fassanstich won and the giant tent: the aim of
/// the game is reached (Aufbauphase.cs, state WinningScreen). The festival ground is hidden then
/// and nothing else is drawn, so the screen covers everything. Its GameObject starts inactive;
/// children carrying CustomGUIItem are drawn as decoration and turn slowly. Closed by the button
/// or Escape; the game then goes on.
/// </summary>
public class WinningScreen : MonoBehaviour
{
	private enum State
	{
		Main = 0,
		Closed
	}

	private State state;

	public Game game;
	public Texture textureBackground;

	public Rect rectBoxMain = new Rect(460, 300, 1000, 600);
	public Rect rectLabelText = new Rect(60, 120, 880, 300);
	public Rect rectButtonClose = new Rect(400, 470, 200, 60);

	// Degrees per second for the CustomGUIItems.
	public float drehgeschwindigkeit = 20.0f;

	private CustomGUIItem[] items = new CustomGUIItem[0];
	private GUIStyle styleLabel;

	public bool IsClosed()
	{
		return (state == State.Closed);
	}

	public void OnInit()
	{
		styleLabel = new GUIStyle(game.guiSkin.FindStyle("label"));
		styleLabel.font = game.fontLargeNormal;
		styleLabel.alignment = TextAnchor.MiddleCenter;
		styleLabel.wordWrap = true;
	}

	public void OnActivate()
	{
		state = State.Main;
		// Only now is the GameObject active, so its children are found.
		items = GetComponentsInChildren<CustomGUIItem>();
	}

	public void OnUpdate()
	{
		if (state == State.Main)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				state = State.Closed;
			}
		}

		for (int i = 0; i < items.Length; i++)
		{
			items[i].angle = (items[i].angle + Time.deltaTime * drehgeschwindigkeit) % 360.0f;
		}
	}

	public void OnDrawGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Game.GUI_WIDTH, Game.GUI_HEIGHT), textureBackground, ScaleMode.StretchToFill);

		// CustomGUIItem scales from 1920x1200 to the screen by itself, so it draws without the
		// GUI matrix.
		Matrix4x4 matrix = GUI.matrix;
		GUI.matrix = Matrix4x4.identity;
		for (int i = 0; i < items.Length; i++)
		{
			items[i].Draw();
		}
		GUI.matrix = matrix;

		GUI.Box(rectBoxMain, game.GetText("ID_WINNINGSCREEN"), game.guiSkin.FindStyle("box_window"));
		GUI.BeginGroup(rectBoxMain);

		GUI.Label(rectLabelText, game.GetText("ID_WINNINGSCREEN_TEXT"), styleLabel);

		if (GUI.Button(rectButtonClose, game.GetText("ID_CLOSE")))
		{
			game.PlaySfx(game.sfxButton);
			state = State.Closed;
		}

		GUI.EndGroup();
	}
}
