/*
 * Plays the menu level: the privacy sprite's sorting order and tap, and whether the rating panel
 * is active across reloads of level 0 after Rate, No Thanks or neither.
 */
using Xunit;

public class MenuTests : Playing {
	static bool PromptShown {
		get { return Find ("RatePanel") != null; }
	}

	[Fact]
	public void PolicyButtonOpensThePrivacyPolicy () {
		Assert.Equal (1000, Part<tk2dSprite> ("PrivacyPolicy").SortingOrder);
		Play ("tap PrivacyPolicy");
		Assert.Contains ("Opening URL http://www.studio-site.example/privacy-policy", output.ToString ());
	}

	[Fact]
	public void RatePromptShowsOnEverySecondLoad () {
		Assert.False (PromptShown);
		// Player's constructor already loaded level 0, so this load is the second.
		Play ("load 0");
		Assert.True (PromptShown);
		Play ("tap RateButton");
		Assert.False (PromptShown);
		Assert.Contains ("Opening URL https://play.google.com/store/apps/details", output.ToString ());
	}

	[Fact]
	public void AfterRateThePromptNeverShowsAgain () {
		Play ("load 0", "tap RateButton");
		for (int i = 0; i < 4; i++) {
			Play ("load 0");
			Assert.False (PromptShown);
		}
	}

	[Fact]
	public void AfterNoThanksThePromptShowsOnTheSecondLoad () {
		Play ("load 0", "tap NoThanksButton");
		Assert.False (PromptShown);
		Play ("load 0");
		// After No Thanks, this load counts as the first again.
		Assert.False (PromptShown);
		Play ("load 0");
		Assert.True (PromptShown);
	}
}
