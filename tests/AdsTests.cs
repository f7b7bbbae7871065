using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AdsTests
{
	static string StartLevelWithAds(int lastlevelloaded)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		Engine.levels = new[] { "level" };
		Engine.build = level => new GameObject("ads").AddComponent<AdMobAdHandler>();
		AdMobAdHandler.lastlevelloaded = lastlevelloaded;
		Engine.Boot("level");
		Engine.Frame();
		return output.ToString();
	}

	[Fact]
	public void AnInterstitialIsAskedForUnlessTheLastLevelIsExcluded()
	{
		Assert.Contains("AdmobAd: interstitial ad requested", StartLevelWithAds(2));
		Assert.DoesNotContain("interstitial", StartLevelWithAds(4));
	}
}
