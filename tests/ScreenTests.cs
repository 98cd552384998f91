using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	static readonly string[] Hello = { "Hello", "Hola", "Salut", "こんにちは" };

	static Texture2D Tex(string name, int w, int h) { return new Texture2D(name) { width = w, height = h }; }
	static UILabel Label(string name) { return Add<UILabel>(name); }

	[Fact]
	public void OpcionesTapsToggleSoundAndCycleTheLanguageBothKeptWithTheProfile()
	{
		Engine.SetScreen(2048, 1536);
		GameSaveSystem.SetUser(0, "Ana");
		Engine.AddResource("PreMenuHD/On", Tex("OnHD", 200, 100));
		Engine.AddResource("PreMenuHD/Off", Tex("OffHD", 200, 100));
		Add<Opciones>("Opciones", setUp: o =>
		{
			o.Titulo = o.Sonido = o.Idioma = new[] { "Options", "Opciones", "Options", "" };
			o.Idiomas = new[] { "English", "Español", "Français", "日本語" };
			o.OnOff = new[] { new Texture2D("On"), new Texture2D("Off") };
			o.JLabels = new GameObject[0]; o.BonusDisabled = new GameObject[0];
		});
		Engine.Frame();
		Assert.True(Shown("OnHD"));
		Engine.Click(1024, 820); // the sound row, above the language label (868)
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Shown("OffHD"));
		Assert.True(Shown("English"));
		Engine.Click(1024, 1220); // the lower part of the language label
		Engine.Frame();
		Engine.Frame();
		Assert.True(Shown("Español"));
		Assert.Equal(1, PlayerPrefs.GetInt("AnaLanguage"));
		Assert.Equal(1, PlayerPrefs.GetInt("AnaSoundOn"));
		GameSaveSystem.ClearUserData(0);
		Assert.False(PlayerPrefs.HasKey("AnaLanguage"));
		Assert.False(PlayerPrefs.HasKey("AnaSoundOn"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TextShowsTheUsersLanguageInABoxWhereItsPercentagesSay()
	{
		Engine.SetScreen(1024, 768);
		GameSaveSystem.SetUser(0, "Ana");
		PlayerPrefs.SetInt("AnaLanguage", 2);
		Add<Text>("Text", setUp: t => { t.Texto = Hello; t.Posicion = new Rect(10, 10, 50, 50); });
		Engine.Frame();
		Assert.Equal("Box", Call("Salut").Kind);
		Assert.Equal(new Rect(102.4f, 76.8f, 512, 384).ToString(), Call("Salut").Rect.ToString());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void NGUITextFollowsTheDeviceLanguageAndSetsJapaneseEveryTimeItIsShown()
	{
		Application.systemLanguage = SystemLanguage.Spanish;
		UILabel lat = Label("Lat"), japo = Label("Japo");
		var text = Add<NGUIText>("Text", setUp: t => { t.Texto = Hello; t.LabelLat = lat; t.LabelJapo = japo; });
		Assert.Equal("Hola", lat.text);
		Assert.Equal("", japo.text);
		Application.systemLanguage = SystemLanguage.Japanese;
		for (int i = 0; i < 2; i++)
		{
			text.gameObject.SetActive(false);
			text.gameObject.SetActive(true);
			Assert.Equal("こんにちは", japo.text);
		}
		Add<Text>("Box", setUp: t => { t.Texto = Hello; t.LabelJapo = japo; });
		Engine.Frame();
		Assert.DoesNotContain(Engine.GuiCalls, c => c.Kind == "Box");
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LoadingShowsTheLevelInTheUsersLanguageRemovesTheOldPlayerAndLoadsTheDestinationAfter2s()
	{
		Engine.SetScreen(1024, 768);
		GameSaveSystem.SetUser(0, "Ana");
		PlayerPrefs.SetInt("AnaLanguage", 1);
		PlayerPrefs.SetInt("AnaPoints", 5);
		Add<CharacterMaster>("Clippox").gameObject.tag = "Clippox";
		var fondo = new Material { mainTexture = new Texture2D("Fondo") };
		UILabel count = null, banner = null;
		Engine.RegisterLevel("Menu", () => { });
		Engine.RegisterLevel("Loading", () =>
		{
			Obj("Descripcion");
			count = Label("Cuenta"); banner = Label("TextoEstandartes");
			Add<Loading>("Loading", setUp: l =>
			{
				l.NivelDestino = "B1"; l.Descripcion = Hello; l.PuntosBonus = new[] { 8, 15, 30 };
				l.MaterialFondo = fondo; l.FondoIpad = new Texture2D("FondoIpad");
				l.CuentaEstandartes = count; l.TextoEstandartes = banner;
			});
		});
		Levels("B1");
		Engine.LoadLevel("Loading");
		Engine.Frame();
		Assert.Equal("Label", Call("Hola").Kind);
		Assert.Equal("ESTANDARTES RECOGIDOS", banner.text);
		Assert.Equal("5", count.text);
		Assert.Equal("FondoIpad", fondo.mainTexture.name);
		Assert.Null(GameObject.Find("Descripcion"));
		Assert.Null(GameObject.Find("Clippox"));
		Assert.Equal(1, SpawnPointSystem.currPart);
		Engine.RunSeconds(1.9f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Engine.RunSeconds(0.2f);
		Assert.Equal("B1", Application.loadedLevelName);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>Loads level "A2" (index 1) holding the player, hidden, and the intro panel.</summary>
	static CharacterMaster ArriveAtA2()
	{
		GameSaveSystem.SetUser(0, "Ana");
		Levels("A1", "A2");
		Engine.LoadLevel("A2");
		var player = Add<CharacterMaster>("Clippox", setUp: c => c.HideGUI = true);
		Obj("Descripcion");
		Add<LoadingInsideLevel>("Intro", setUp: l =>
		{
			l.Descripcion = Hello; l.PuntosBonus = new int[0]; l.MostrarEstandartes = false;
			l.BotonJugar = Tex("Jugar", 100, 50);
			l.estilotexto3G = new GUIStyle(); l.estilotexto23G = new GUIStyle(); l.estilotexto33G = new GUIStyle();
		});
		return player;
	}

	[Fact]
	public void LoadingInsideLevelPausesUntilATapThenResumesSavesItselfAsEndedAndShowsThePlayer()
	{
		SpawnPointSystem.currPart = 0;
		var player = ArriveAtA2();
		Engine.RunSeconds(3);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("Hello"));
		Assert.True(Shown("Jugar"));
		Engine.SetTouches(new Touch(0, new Vector2(100, 100), TouchPhase.Began));
		Engine.Frames(2);
		Assert.False(Shown("Hello"));
		Engine.RunSeconds(1.6f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("Intro"));
		Assert.False(player.HideGUI);
		GameSaveSystem.SaveLevelToDisk(1);
		Assert.Equal("Intro#ended", PlayerPrefs.GetString("AnaLevel1"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LoadingInsideLevelRemovesItselfOnARevisitWithoutPausing()
	{
		SpawnPointSystem.currPart = 1;
		var player = ArriveAtA2();
		Engine.Frame();
		Assert.Null(GameObject.Find("Intro"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(player.HideGUI);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ScrollingTextCrawlsUpThenLoadsTheNextLevelAndAPressSkips()
	{
		Levels("Menu");
		Engine.RegisterLevel("Credits", () => Add<ScrollingText>("Credits", setUp: s =>
		{
			s.Text = Hello; s.TextHeight = 400; s.Speed = 100; s.LevelToLoad = "Menu";
		}));
		Engine.LoadLevel("Credits");
		Engine.Frame();
		float y = Call("Hello").Rect.y;
		Engine.RunSeconds(1);
		Assert.Equal(y - 50, Call("Hello").Rect.y, 2);
		Engine.RunSeconds(5);
		Assert.Equal("Credits", Application.loadedLevelName);
		Engine.RunSeconds(0.5f);
		Assert.Equal("Menu", Application.loadedLevelName);

		Engine.LoadLevel("Credits");
		Engine.Frame();
		Engine.SetMouse(new Vector3(10, 10, 0), true);
		Engine.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(Engine.Exceptions);
	}
}
