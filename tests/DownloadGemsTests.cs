using System.IO;
using UnityEngine;
using Xunit;

public class DownloadGemsTests : GameTest
{
	static string Folder(params string[] bundles)
	{
		string dir = Path.Combine(Path.GetTempPath(), "bundles-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		for (int i = 0; i + 1 < bundles.Length; i += 2) File.WriteAllText(Path.Combine(dir, bundles[i]), bundles[i + 1]);
		return dir;
	}

	/// <summary>The download screen of the level "Download": two gems, a label, and the Download script fetching Mundo1 and Mundo2.</summary>
	static UISprite[] DownloadScreen(UILabel label)
	{
		Levels("Download", "Splash", "UsaCascos");
		Engine.LoadLevel("Download");
		var gems = new[] { Add<UISprite>("Gem1"), Add<UISprite>("Gem2") };
		Add<Download>("Download", setUp: d => { d.BundleNames = new[] { "Mundo1", "Mundo2" }; d.Loading = gems; d.Label = label; d.ErrorText = "No connection"; });
		return gems;
	}

	[Fact]
	public void DownloadLightsAGemForEachBundleThenGoesToUsaCascos()
	{
		using (var server = new BundleServer(Folder("Mundo1.unity3d", "Roca\n", "Mundo2.unity3d", "Arbol\n")))
		{
			server.UseAsProxy();
			var gems = DownloadScreen(Add<UILabel>("Label"));
			Engine.Frames(2);
			Assert.Equal("gema", gems[0].spriteName);
			Assert.Equal("", gems[1].spriteName);
			Engine.Frame();
			Assert.Equal("gema", gems[1].spriteName);
			Assert.Equal("Download", Application.loadedLevelName);
			Engine.RunSeconds(1.1f);
			Assert.Equal("UsaCascos", Application.loadedLevelName);
		}
	}

	[Fact]
	public void DownloadShowsTheErrorForAMissingBundleThenGoesToSplash()
	{
		using (var server = new BundleServer(Folder("Mundo1.unity3d", "Roca\n")))
		{
			server.UseAsProxy();
			var label = Add<UILabel>("Label");
			var gems = DownloadScreen(label);
			Engine.Frames(3);
			Assert.Equal("gema", gems[0].spriteName);
			Assert.Equal("", gems[1].spriteName);
			Assert.Equal("No connection", label.text);
			Engine.RunSeconds(4.5f);
			Assert.Equal("Download", Application.loadedLevelName);
			Engine.RunSeconds(1);
			Assert.Equal("Splash", Application.loadedLevelName);
			Engine.RunSeconds(2);
			Assert.Equal("Splash", Application.loadedLevelName);
		}
	}
}
