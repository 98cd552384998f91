using System.Linq;
using UnityEngine;
using Xunit;

public class ProfilesTests : GameTest
{
	static Texture2D Tex(string name, int w, int h) { return new Texture2D(name) { width = w, height = h }; }

	/// <summary>The title scene's profile picker: three slots side by side, "Menu" registered.</summary>
	static ProfilesMenu Profiles()
	{
		Levels("Title", "Menu");
		Engine.LoadLevel("Title");
		var texto = Obj("Texto");
		return Add<ProfilesMenu>("Profiles", setUp: m =>
		{
			m.Caja = Tex("Caja", 200, 100); m.Boton = Tex("Boton", 100, 40); m.Delete = Tex("Delete", 40, 40);
			m.Yes = Tex("Yes", 80, 40); m.No = Tex("No", 80, 40);
			m.DeleteText = new[] { "Delete?", "¿Borrar?", "Effacer?", "削除?" };
			m.TextoAOcultar = texto;
			m.PosicionesPerfil = new[] { new Vector2(0.3f, 0), new Vector2(0, 0.05f), new Vector2(-0.3f, -0.05f) };
			m.PosicionesNombre = new[] { new Vector2(0.3f, 0.2f), new Vector2(0, 0.2f), new Vector2(-0.3f, 0.2f) };
			m.PosicionesDelete = new[] { new Vector2(0.3f, 0.4f), new Vector2(0, 0.4f), new Vector2(-0.3f, 0.4f) };
		});
	}

	static void Press(GuiCall c)
	{
		Engine.Click(c.Rect.x + c.Rect.width / 2, c.Rect.y + c.Rect.height / 2);
		Engine.Frame();
	}

	[Fact]
	public void DeleteWithYesEmptiesASlotAndContinueCreatesAProfileWithTheTypedNameThenLoadsMenu()
	{
		GameSaveSystem.SetUser(0, "Ana");
		var menu = Profiles();
		Engine.Frame();
		Assert.Equal(3, Engine.GuiCalls.Count(c => c.Text == "Caja"));
		Assert.Equal("Label", Call("Ana").Kind);
		Press(Call("Delete"));
		Assert.Equal("Box", Call("Delete?").Kind);
		Assert.False(menu.TextoAOcultar.activeSelf);
		Press(Call("Yes"));
		Assert.False(GameSaveSystem.UserExist(0));
		Engine.Frame();
		Assert.True(menu.TextoAOcultar.activeSelf);
		Assert.Equal("TextField", Call("Player1").Kind);
		// 13 characters typed after "Player1": the first 10 are kept, then the spaces go.
		Press(Call("Player1"));
		Engine.Type(" X Y Z");
		Engine.Frame();
		Press(Engine.GuiCalls.First(c => c.Text == "Boton"));
		Assert.Equal("Player1X", GameSaveSystem.NameForUser(0));
		Assert.Equal("Player1X", GameSaveSystem.GetCurrentUser());
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ContinueWithADuplicateNameKeepsTheSlotsShownAndCreatesNothing()
	{
		Profiles();
		Engine.Frame();
		Press(Engine.GuiCalls.First(c => c.Text == "Player2"));
		Engine.Type("\b1");
		Engine.Frame();
		Press(Engine.GuiCalls.First(c => c.Text == "Boton"));
		Engine.Frame();
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.False(GameSaveSystem.UserExist(0));
		Assert.Equal(3, Engine.GuiCalls.Count(c => c.Text == "Caja"));
		Assert.Equal(3, Engine.GuiCalls.Count(c => c.Text == "Boton"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void InTheMiddleTierEachSlotBoxTakesItsOwnHeight()
	{
		Engine.SetScreen(800, 600);
		Profiles();
		Engine.Frame();
		// 0.4 * 600 - 600 * y - 100 * 0.2 for y = 0, 0.05, -0.05
		Assert.Equal(new[] { 220, 190, 250 }, Engine.GuiCalls.Where(c => c.Text == "Caja").Select(c => Mathf.RoundToInt(c.Rect.y)).ToArray());
		Assert.Empty(Engine.Exceptions);
	}
}
