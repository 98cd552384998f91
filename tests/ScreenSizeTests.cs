using UnityEngine;
using Xunit;

public class ScreenSizeTests : GameTest
{
	[Fact]
	public void AtlasesSwitchToTheirHDVersionOnlyOnScreensWiderThan1800()
	{
		UIAtlas menu = new UIAtlas { name = "Menu" }, bonus = new UIAtlas { name = "FondoBonus" }, small = new UIAtlas { name = "FondoBonusSD" };
		UIAtlas menuHD = new UIAtlas { name = "MenuHD" }, bonusHD = new UIAtlas { name = "FondoBonusHD" };
		Engine.AddResource("AtlasHD/MenuHD", menuHD);
		Engine.AddResource("AtlasHD/FondoBonusHD", bonusHD);
		Add<AutoHDAtlas>("Menu", setUp: a => { a.HDAtlasName = "MenuHD"; a.HD = true; a.ReferenceAtlas = menu; });
		Add<AutoBackground>("Back", setUp: a => { a.ReferenceAtlas = bonus; a.BackgroundAtlas = small; });
		Engine.Frame();
		Assert.Null(menu.replacement);
		Assert.Same(small, bonus.replacement);

		Engine.SetScreen(2048, 1536);
		Add<AutoHDAtlas>("MenuHD", setUp: a => { a.HDAtlasName = "MenuHD"; a.HD = true; a.ReferenceAtlas = menu; });
		Add<AutoBackground>("BackHD", setUp: a => { a.ReferenceAtlas = bonus; a.BackgroundAtlas = small; });
		Engine.Frame();
		Assert.Same(menuHD, menu.replacement);
		Assert.Same(bonusHD, bonus.replacement);
	}

	[Fact]
	public void BackgroundTexturesSwapToTheirHDArtOnlyOnScreensWiderThan1800()
	{
		Texture2D menuHD = new Texture2D("MenuFondoHD"), skyHD = new Texture2D("Cielo"), sectorHD = new Texture2D("Sector3");
		Engine.AddResource("FondosHD/MenuFondo", menuHD);
		Engine.AddResource("FondosHD/Cielo", skyHD);
		Engine.AddResource("SectoresHD/B/Sector3", sectorHD);
		var phone = Add<AutoHDTexture>("PhoneSector", setUp: t => { t.gameObject.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D("Sector3SD"); t.World = "B"; t.Name = "Sector3"; t.Sector = true; });
		Engine.Frame();
		Assert.Equal("Sector3SD", phone.renderer.material.mainTexture.name);

		Engine.SetScreen(2048, 1536);
		var menu = Add<AutoHDMaterial>("Menu", setUp: m => { m.gameObject.AddComponent<UITexture>().material.mainTexture = new Texture2D("MenuFondo"); m.NewMaterial = "MenuFondo"; });
		var sky = Add<AutoHDTexture>("Sky", setUp: t => { t.gameObject.AddComponent<UITexture>().material.mainTexture = new Texture2D("CieloSD"); t.Name = "Cielo"; });
		var sector = Add<AutoHDTexture>("Sector", setUp: t => { t.gameObject.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D("Sector3SD"); t.World = "B"; t.Name = "Sector3"; t.Sector = true; });
		Engine.Frame();
		Assert.Same(menuHD, menu.GetComponent<UITexture>().material.mainTexture);
		Assert.Same(skyHD, sky.GetComponent<UITexture>().material.mainTexture);
		Assert.Same(sectorHD, sector.renderer.material.mainTexture);
	}

	[Fact]
	public void LabelsTakeTheHDFontFromPhoneWidthAndWidenOnTallScreens()
	{
		UIFont font = new UIFont { name = "Japones" }, small = new UIFont { name = "JaponesiPadBlanco" }, hd = new UIFont { name = "JaponesiPadHDBlanco" };
		Engine.AddResource("Fonts/JaponesiPadBlanco", small);
		Engine.AddResource("Fonts/JaponesiPadHDBlanco", hd);
		var title = Add<AutoHDFont>("Title", setUp: a => a.gameObject.AddComponent<UILabel>().font = font);
		var phone = Add<StrechText>("PhoneStory", 10, 0, s => { s.gameObject.AddComponent<UILabel>().lineWidth = 300; s.iPadWidth = 600; s.XOffset = 40; });
		Engine.Frame();
		Assert.Same(small, font.replacement);
		Assert.Equal(300, phone.GetComponent<UILabel>().lineWidth);
		Assert.Equal(10, phone.transform.localPosition.x);

		Engine.SetScreen(1024, 768);
		title.enabled = false; title.enabled = true;
		var tablet = Add<StrechText>("TabletStory", 10, 0, s => { s.gameObject.AddComponent<UILabel>().lineWidth = 300; s.iPadWidth = 600; s.XOffset = 40; });
		Engine.Frame();
		Assert.Same(hd, font.replacement);
		Assert.Equal(600, tablet.GetComponent<UILabel>().lineWidth);
		Assert.Equal(50, tablet.transform.localPosition.x);
	}
}
