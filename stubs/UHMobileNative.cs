// Stand-in for the UHMobileNative plugin (mobile ads, rating page and store): it shows no ad, opens
// no page and sells or restores nothing, so the game stays unpaid; each call prints what it was asked.
using System;

public class UHMobileNative
{
	public static readonly UHMobileNative instance = new UHMobileNative();

	public void hideBanner() => Asked("hideBanner");

	public void showRewardedVideo() => Asked("showRewardedVideo: no ad shown, no reward");

	public void openRateUsPage() => Asked("openRateUsPage");

	public void openMoreAppsPage() => Asked("openMoreAppsPage");

	public void restorePurchases() => Asked("restorePurchases: nothing restored");

	static void Asked(string call) => Console.WriteLine("UHMobileNative." + call);
}
