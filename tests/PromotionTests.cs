/*
 * Drives the scene through Run commands: online, the entrance ad must show the image served from
 * PromoServer.mFolder and open its link, the right menu ad stays empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PromotionTests : Player {
	static RawImage Ad (string name) => Find (name).GetComponent<RawImage> ();

	[Fact]
	public void OnlineTheYesAdsShowTheirFetchedImagesAndOpenTheirLinksAndOfflineNothingIsFetched () {
		var image = Ad ("Entrance_AD_Image");
		Assert.True (image.gameObject.activeSelf);
		Assert.Equal ("http://www.promo-studio.example/images/entrance.png", image.texture.name);
		// Compares raw bytes, so the texture must hold the served file unchanged.
		Assert.Equal (File.ReadAllBytes (Path.Combine (PromoServer.mFolder, "images", "entrance.png")), ((Texture2D)image.texture).bytes);
		Assert.Contains ("Application.OpenURL: http://www.promo-studio.example/games/entrance.html", Run ("click XMLParsingURL.OnEntranceAdClick"));
		Assert.Null (Ad ("Menu_RAD_Image").texture);
		Assert.Equal ("", Find ("XMLParsingURL").GetComponent<XMLParsingURL> ().Menu_RAD_Link);
		// The short wait lets the retry settle before the entrance ad is checked as hidden.
		Run ("network off", "click InternetConnectionHandler.RetryInternetConnection", "wait 0.1");
		Assert.False (Find ("Entrance_AD_Image").activeSelf);
		Assert.Null (Ad ("Menu_LAD_Image").texture);
	}
}
