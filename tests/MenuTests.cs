using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	class PanelProbe : MonoBehaviour { public int comeBacks; void ComeBack() { comeBacks++; } }

	[Fact]
	public void AboutClippoxTurnsPanelsOffAndBringsBackTheFirst()
	{
		var panels = Enumerable.Range(0, 4).Select(i => Obj("Panel" + i)).ToArray();
		var child = Obj("Child0"); child.transform.parent = panels[0].transform; child.active = false;
		var probe = panels[0].AddComponent<PanelProbe>();
		Add<AboutClippox>("Back", setUp: a => { a.Img = new Texture2D("back") { width = 100, height = 40 }; a.LevelObjs = panels; a.posicionx = 10; a.posiciony = 10; a.estilo = new GUIStyle(); });
		Engine.Frame();
		Engine.Click(10, 10);
		Engine.Frame();
		Assert.False(panels[1].active);
		Assert.False(panels[3].active);
		Assert.True(child.activeSelf);
		Assert.Equal(1, probe.comeBacks);
	}

	class PressProbe : MonoBehaviour { public int presses; void Press() { presses++; } }

	[Fact]
	public void SendClickRelaysAPressToItsReceiver()
	{
		var receiver = Add<PressProbe>("Picture");
		var relay = Add<SendClick>("Thumb", setUp: s => s.Reciever = receiver.gameObject);
		relay.SendMessage("OnPress", true);
		Assert.Equal(1, receiver.presses);
	}

	[Fact]
	public void OptionsTogglesAButtonOnReleaseAndTheThirdSwapsTheLanguageAtlas()
	{
		var english = new Texture2D("English"); var spanish = new Texture2D("Spanish");
		var buttons = Enumerable.Range(0, 3).Select(i => new AtlasButton { ButtonRect = new Rect(i * 100, 0, 100, 50) }).ToArray();
		Add<Options>("Options", setUp: o => { o.Buttons = buttons; o.English = english; o.Spanish = spanish; o.MainRect = new Rect(0, 0, 300, 100); });
		Engine.Frame();
		Assert.Equal("English", Engine.GuiCalls[0].Text);
		Engine.SetTouches(new Touch(0, new Vector2(250, Screen.height - 25), TouchPhase.Ended));
		Engine.Frame();
		Assert.True(buttons[2].Active);
		Assert.False(buttons[0].Active);
		Assert.Equal("Spanish", Engine.GuiCalls[0].Text);
		Assert.Equal(new Rect(200, 0, 300, 100).ToString(), Engine.GuiCalls[2].Rect.ToString());
	}

	[Fact]
	public void ScreenSizeScriptsLoadTheirHDArtOnWideScreensAndHalveOnSmallOnes()
	{
		Engine.SetScreen(2048, 1536);
		Engine.AddResource("TutorialsHD/Tuto1", new Texture2D("Tuto1HD"));
		Engine.AddResource("SectoresHD/B/FondoHD", new Texture2D("FondoHD"));
		Engine.RegisterLevel("B2", () =>
		{
			Add<TexturaCompleta>("Tutorial", setUp: t => t.Textura = new Texture2D("Tuto1"));
			var back = Obj("Back"); back.SetActive(false);
			back.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D("Fondo");
			back.AddComponent<AutoChangeBackground>();
			back.SetActive(true);
		});
		Engine.LoadLevel("B2");
		Engine.Frame();
		Assert.Equal("Tuto1HD", Call("Tuto1HD").Text);
		Assert.Equal(2048, Call("Tuto1HD").Rect.width);
		Assert.Equal("FondoHD", GameObject.Find("Back").renderer.material.mainTexture.name);

		Engine.SetScreen(480, 320);
		var gui = Obj("Hud").AddComponent<GUITexture>();
		gui.pixelInset = new Rect(10, 20, 100, 60);
		Add<Auto3GGUITexture>("Auto", setUp: a => a.texture = gui);
		Engine.Frame();
		Assert.Equal(new Rect(5, 10, 50, 30).ToString(), gui.pixelInset.ToString());
	}

	[Fact]
	public void VideoPlayerAndLoadScenePlaysTheMovieThenLoadsTheLevel()
	{
		Levels("Start", "Menu");
		Engine.LoadLevel("Start");
		Add<VideoPlayerAndLoadScene>("Video", setUp: v => { v.VideoName = "Intro"; v.ToLoadLevel = "Menu"; v.Background = new Texture2D("Black"); });
		Engine.Frame();
		Assert.Contains("PlayMovie Intro.mp4", Engine.Log);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void UIButtonIsDimmedWhileItsColliderIsOffAndBrightensWhenEnabled()
	{
		Color normal = new Color(1f, 0.8f, 0.4f, 1f), dimmed = new Color(0.65f, 0.52f, 0.26f, 1f);
		var button = Add<UIButton>("Play", setUp: b => { b.gameObject.AddComponent<UISprite>().color = normal; b.gameObject.AddComponent<BoxCollider>().enabled = false; });
		var sprite = button.GetComponent<UISprite>();
		Engine.Frame();
		Assert.Equal(dimmed.ToString(), sprite.color.ToString());
		button.isEnabled = true;
		Engine.RunSeconds(0.2f);
		Assert.True(button.collider.enabled);
		Assert.Equal(normal.ToString(), sprite.color.ToString());
		button.isEnabled = false;
		Engine.RunSeconds(0.2f);
		Assert.False(button.collider.enabled);
		Assert.Equal(dimmed.ToString(), sprite.color.ToString());
	}

	[Fact]
	public void InterruptorPlaysItsOnAnimationWhenSavedAsActiveAndItsOffOneWhenDeactivated()
	{
		var lever = Add<Interruptor>("Lever", setUp: i => i.Sprite = i.gameObject.AddComponent<PackedSprite>());
		lever.gameObject.SendMessage("SavedAsActive");
		Assert.Equal(0, lever.Sprite.CurAnimIndex);
		Assert.True(lever.Sprite.Animating);
		lever.Deactivate();
		Assert.Equal(1, lever.Sprite.CurAnimIndex);
	}
}
