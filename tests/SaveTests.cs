using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
	class Restored : MonoBehaviour { public int times; void SavedAsActive() { times++; } }

	/// <summary>Ana's profile; levels A1 (index 0, an enemy and a door) and A2.</summary>
	static void Scene()
	{
		GameSaveSystem.SetUser(0, "Ana");
		Engine.RegisterLevel("A1", () => { Obj("Enemy"); Add<Restored>("Door"); });
		Levels("A2");
		Engine.LoadLevel("A1");
	}

	[Fact]
	public void ObjectSavedDeadIsGoneWhenItsLevelIsLoadedAgainAfterSaveLevelToDisk()
	{
		Scene();
		GameSaveSystem.SaveObjectState("Enemy", SaveObject.States.Dead);
		GameSaveSystem.SaveObjectState("Door", SaveObject.States.OPEN);
		GameSaveSystem.SaveLevelToDisk(0);
		Engine.LoadLevel("A2");
		Engine.LoadLevel("A1");
		GameSaveSystem.LoadLevel(Application.loadedLevel);
		Engine.Frame();
		Assert.Null(GameObject.Find("Enemy"));
		Assert.Equal(1, GameObject.Find("Door").GetComponent<Restored>().times);
	}

	[Fact]
	public void EachProfileKeepsItsOwnSaveAndClearUserDataRemovesItsRegisteredKeys()
	{
		Scene();
		GameSaveSystem.SaveObjectState("Enemy", SaveObject.States.Dead);
		GameSaveSystem.SaveLevelToDisk(0);
		GameSaveSystem.SetLastLoadedLevel(1);
		PlayerPrefs.SetInt("AnaPoints", 4);
		GameSaveSystem.AddSavedKey("AnaPoints");

		GameSaveSystem.SetUser(1, "Bob");
		PlayerPrefs.SetInt("BobPoints", 2);
		GameSaveSystem.AddSavedKey("BobPoints");
		GameSaveSystem.LoadLevel(0);
		Engine.Frame();
		Assert.NotNull(GameObject.Find("Enemy"));
		Assert.Equal(1, GameSaveSystem.GetLastLoadedLevel("Ana"));

		GameSaveSystem.ClearUserData(0);
		Assert.False(GameSaveSystem.UserExist(0));
		Assert.False(PlayerPrefs.HasKey("AnaPoints"));
		Assert.False(PlayerPrefs.HasKey("AnaLevel0"));
		Assert.Equal(0, GameSaveSystem.GetLastLoadedLevel("Ana"));
		Assert.Equal("Bob", GameSaveSystem.NameForUser(1));
		Assert.Equal(2, PlayerPrefs.GetInt("BobPoints"));
	}

	[Fact]
	public void LoadLevelViejoAppliesTheSaveOfItsLevelNumber()
	{
		Scene();
		GameSaveSystem.SaveObjectState("Enemy", SaveObject.States.Dead);
		GameSaveSystem.SaveLevelToDisk(0);
		Engine.RegisterLevel("Viejo", () => { Obj("Enemy"); Add<LoadLevelViejo>("Loader", setUp: l => l.LevelToLoad = 0); });
		Engine.LoadLevel("Viejo");
		Engine.Frame();
		Assert.Null(GameObject.Find("Enemy"));
	}

	[Fact]
	public void SavedGemsPuzzleAndPlatformAreRestoredOnTheLevelsStart()
	{
		var clippox = Add<CharacterMaster>("Clippox");
		clippox.tag = "Clippox";
		GameSaveSystem.SetUser(0, "Ana");
		Engine.RegisterLevel("B1", () =>
		{
			var totem = Add<Totem>("Totem", setUp: t => t.Button = new Texture2D("Action") { width = 80, height = 40 });
			var puzle = Add<PuzleController>("Puzle", setUp: p => { p.totem = totem; p.PiezaRecogida = new Texture2D("Recogida"); p.PiezaNoRecogida = new Texture2D("NoRecogida"); });
			puzle.Visual = Obj("Visual").transform;
			puzle.Visual.parent = puzle.transform;
			var gems = new GemaEscena[3];
			for (int i = 0; i < 3; i++)
			{
				var holder = Obj("Holder" + i);
				gems[i] = Add<GemaEscena>("Gema" + i, setUp: g => g.Controller = puzle);
				gems[i].transform.parent = holder.transform;
			}
			Add<GuardadoComoActivo>("Guardada", setUp: g => g.Gema = gems[2]);
			var hinge = Add<PlatformMove>("Hinge", setUp: m => { m.Child = Obj("Floor"); m.Block = Obj("Block"); });
			hinge.transform.eulerAngles = new Vector3(0, 0, 270);
			var sprite = Add<PackedSprite>("Switch");
			var platform = Add<PlatformRecieveSave>("Platform", setUp: p => { p.MoveScript = hinge; p.interruptor = sprite.gameObject.AddComponent<Interruptor>(); });
			platform.interruptor.Sprite = sprite;
			hinge.transform.parent = platform.transform;
		});
		Engine.LoadLevel("B1");
		GameSaveSystem.SaveObjectState("Gema0", SaveObject.States.REMOVED);
		GameSaveSystem.SaveObjectState("Gema1", SaveObject.States.REMOVED);
		GameSaveSystem.SaveObjectState("Guardada", SaveObject.States.OPEN);
		GameSaveSystem.SaveObjectState("Platform", SaveObject.States.OPEN);
		GameSaveSystem.SaveLevelToDisk(0);
		Engine.LoadLevel("B1");
		clippox.SendMessage("LevelJump");
		Engine.Frame();

		Assert.Null(GameObject.Find("Holder0"));
		Assert.Null(GameObject.Find("Holder2"));
		Assert.Equal(3, Engine.GuiCalls.FindAll(c => c.Text == "Recogida").Count);
		Assert.Equal(0, GameObject.Find("Hinge").transform.eulerAngles.z, 3);
		Assert.Equal("Suelo", GameObject.Find("Floor").tag);
		Assert.Null(GameObject.Find("Block"));
		Assert.Equal(0, GameObject.Find("Switch").GetComponent<PackedSprite>().CurAnimIndex);

		// The altar hides the gems' HUD for good: next time the puzzle is gone and its visual stays.
		GameObject.Find("Puzle").SendMessage("HideGemsGui");
		GameSaveSystem.SaveLevelToDisk(0);
		Engine.LoadLevel("B1");
		clippox.SendMessage("LevelJump");
		Engine.Frame();
		Assert.Null(GameObject.Find("Puzle"));
		Assert.NotNull(GameObject.Find("Visual"));
		Assert.False(Shown("NoRecogida"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SaveGameWritesThePreviousLevelsThenSlidesItsIndicatorInAndOut()
	{
		GameSaveSystem.SetUser(0, "Ana");
		Levels("A1a", "A1b", "A1c");
		Engine.RegisterLevel("A2a", () => Add<SaveGame>("Checkpoint", setUp: s => s.PlanoCargando = Obj("Plano", 0, 2).transform));
		Engine.LoadLevel("A1b");
		GameSaveSystem.SaveObjectState("Enemy", SaveObject.States.Dead);
		Engine.LoadLevel("A2a");
		Engine.Frame();
		Assert.True(PlayerPrefs.HasKey("AnaLevel1"));
		Assert.Equal(3, GameSaveSystem.GetLastLoadedLevel("Ana"));
		Assert.Equal(7, GameObject.Find("Plano").transform.position.y, 1);
		Engine.RunSeconds(1.2f);
		Assert.Equal(2, GameObject.Find("Plano").transform.position.y, 3);
		Engine.RunSeconds(2.2f);
		Assert.Null(GameObject.Find("Plano"));
		Assert.Null(GameObject.Find("Checkpoint"));
	}
}
