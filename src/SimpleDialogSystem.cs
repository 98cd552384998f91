/*
 * Plays a dialogue step by step, typing each step's text one character per timed state and waiting
 * for a click before the next step. Steps with empty text go to WaitState, which hides the box for
 * WaitTime and then advances. Steps that spawn an object save progress and grant a reward. After
 * the last step, progress is saved and FinalAction is spawned or activated.
 */
using UnityEngine;

[System.Serializable]
public class TextStept
{
	public int Character;
	public string[] LanguageText;
	public GameObject Instantiate;
}

public class SimpleDialogSystem : BaseAI 
{
	public float CharacterTime = 1.0f;
	public float WaitTime = 1.0f;
	public UnityEngine.GUIStyle Style;
	public UnityEngine.GUIStyle Style3G;
	public UnityEngine.GUIStyle StyleHD;
	public TextStept[] Steps;
	public Texture2D Background = null;
	private string CurrentText = string.Empty;
	private int index = 0;
	private int CharacterIndex = 0;
	private int Language;
	public bool Instantiate = false;
	public GameObject FinalAction = null;
	private bool ShowBox;
	private bool ShowContinue;

	public PackedSprite Sprite;
	public bool EsMagiaFuego = false;
	public AudioClip Fuego;
	public AudioClip Letra;

	public UILabel JLabel;
	public UIFont LatinFont;
	public GameObject BackgroundGO;
	public GameObject Flecha;
	public GameObject[] Icons;

	private void Start()
	{
		Language = PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser()+"Language");
		// All languages except 3 switch the label to LatinFont and scale it up 1.8 times.
		if (Language != 3)
		{
			JLabel.font = LatinFont;
			JLabel.transform.localScale = JLabel.transform.localScale * 1.8f;
		}

		Sprite.PlayAnim(1);
		// Empty steps skip typing. StateStept only runs on non-empty text, so the first character
		// always exists.
		if (Steps[index].LanguageText[Language] == string.Empty)
		{
			ChangeState(WaitState, WaitTime);
		}
		else 
		{
			ChangeState(StateStept, CharacterTime);
		}
	}

	private void Update()
	{
		if (stateAction != null)
			stateAction();

		// The label is refreshed from CurrentText each frame while the box is showing.
		if (ShowBox)
			JLabel.text = CurrentText;
	}

	private void StateStept()
	{
		if (initialising)
		{
			// Only the icon whose position equals the step's Character is turned on.
			for (int i = 0; i < Icons.Length; i++)
			{
				if (i == Steps[index].Character)
					Icons[i].active = true;
				else
					Icons[i].active = false;
			}

			ShowBox = true;
			BackgroundGO.active = true;
			// Each entry into this state appends one character and plays the letter sound.
			CurrentText += Steps[index].LanguageText[Language][CharacterIndex];
			audio.PlayOneShot(Letra);
		}

		if (TimeScale > 1.0f)
		{
			CharacterIndex++;
			// A text of 5 characters enters the state 5 times. Holding the mouse button halves the
			// wait before each next character.
			if (CharacterIndex < Steps[index].LanguageText[Language].Length)
			{
				if (Input.GetMouseButton(0))
				{
					ChangeState(StateStept, CharacterTime * 0.5f);
				}
				else
				{
					ChangeState(StateStept, CharacterTime);
				}
			}
			else
			{
				if ((Steps[index].Character == 1) && (Sprite.CurAnimIndex == 0))
					Sprite.PlayAnim(1);

				// Once the whole text is shown, the state re-enters every frame, keeping the arrow
				// shown until a click arrives.
				if (Input.GetMouseButtonDown(0))
				{
					this.Flecha.active = false;
					if (Steps[index].Instantiate != null)
					{
						GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 3);
						GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 2);
						GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 1);
						GameSaveSystem.SetLastLoadedLevel(Application.loadedLevel + 1);
						
						// The key uses the character at position 5 of the level name, so level
						// names must have at least six characters.
						PlayerPrefs.SetInt(GameSaveSystem.GetCurrentUser()+"Viejo" + Application.loadedLevelName[5], 1);
						GameSaveSystem.AddSavedKey(GameSaveSystem.GetCurrentUser()+"Viejo" + Application.loadedLevelName[5]);

						if (EsMagiaFuego)
						{
							UPSound.PlayOneShot(Fuego, 0.6f);
							Sprite.PlayAnim(2);
							PlayerPrefs.SetInt(GameSaveSystem.GetCurrentUser()+"MagiaFuegoActiva", 1);
							GameSaveSystem.AddSavedKey(GameSaveSystem.GetCurrentUser()+"MagiaFuegoActiva");
						}
						else 
						{
							UPSound.PlayOneShot(Fuego, 0.6f);
							Sprite.PlayAnim(3);
							PlayerPrefs.SetInt(GameSaveSystem.GetCurrentUser()+"RewardMana", 1);
							GameSaveSystem.AddSavedKey(GameSaveSystem.GetCurrentUser()+"RewardMana");
						}

						// The bool field named Instantiate hides the inherited method, so the call
						// names UnityEngine.Object in full.
						UnityEngine.Object.Instantiate(Steps[index].Instantiate);
					}

					index++;
					if (index < Steps.Length)
					{
						// The sprite animation is only changed when the previous step did not
						// spawn, since a spawning step has already set animation 2 or 3.
						if (Steps[index -1].Instantiate == null)
						{
							if (Steps[index].Character == 1)
								Sprite.PlayAnim(0);
							else if (!Sprite.Animating)
								Sprite.PlayAnim(1);

						}
						
						CurrentText = string.Empty ;
						CharacterIndex = 0;

						if (Steps[index].LanguageText[Language] == string.Empty)
						{
							ChangeState(WaitState, WaitTime);
						}
						else 
						{
							ChangeState(StateStept, CharacterTime);
						}
					}
					else 
					{
						GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 3);
						GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 2);
						GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 1);
						GameSaveSystem.SetLastLoadedLevel(Application.loadedLevel + 1);

						PlayerPrefs.SetInt(GameSaveSystem.GetCurrentUser()+"Viejo" + Application.loadedLevelName[5], 1);
						GameSaveSystem.AddSavedKey(GameSaveSystem.GetCurrentUser()+"Viejo" + Application.loadedLevelName[5]);

						JLabel.text = string.Empty;
						// EndState does nothing, so the dialogue stays idle from here on.
						ChangeState(EndState, 2.0f);
						if (Instantiate)
						{
							ShowBox = false;
							BackgroundGO.active = false;
							for (int i = 0; i < Icons.Length; i++)
							{
								Icons[i].active = false;
							}

							UnityEngine.Object.Instantiate(FinalAction);
						}
						else 
							FinalAction.active = true;
					}
				}
				else
				{
					this.Flecha.active = true;
				}
			}
		}
	}

	private void EndState()
	{

	}

	private void WaitState()
	{
		if (initialising)
		{
			ShowBox = false;
			BackgroundGO.active = false;
			for (int i = 0; i < Icons.Length; i++)
			{
				Icons[i].active = false;
			}

		}

		// The index advances without a check, so an empty step must be followed by another step.
		if (TimeScale > 1.0f)
		{
			index++;
			CurrentText = string.Empty ;
			CharacterIndex = 0;
			
			if (Steps[index].LanguageText[Language] == string.Empty)
			{
				ChangeState(WaitState, WaitTime);
			}
			else 
			{
				ChangeState(StateStept, CharacterTime);
			}
		}
	}
}
