/*
 * Shows or hides a bottom banner by shifting NGUI anchor offsets; SetBanner picks ShowBanner or
 * HideBanner from a flag or the build setting.
 */
using UnityEngine;

public class BannerSetup : MonoBehaviour {

	public UIWidget menuWidget;
	public UIWidget bannerWidget;
	public UIWidget userWidget;
	public UIRoot uiRoot;

	void Awake() {
		menuWidget.gameObject.SetActive (true);
	}

	void ShowBanner() {
		// Manual height and screen size are ints, so the ratio divides as integers before the 16%
		// is taken: on 1280x720 with height 720 the minimum is 720, giving 115, and on 720x1280 it
		// is 405, giving 64.
		int height = (int)(Mathf.Min (
			uiRoot.manualHeight,
			uiRoot.manualHeight * Screen.width / Screen.height
			) * 0.16f);
		bannerWidget.gameObject.SetActive (true);
		menuWidget.bottomAnchor.absolute = height;
		if (userWidget) {
			// The menu, the optional user widget and the banner all use the same offset, so they
			// meet at the banner edge.
			userWidget.bottomAnchor.absolute = height;
		}
		bannerWidget.topAnchor.absolute = height;
	}

	void HideBanner() {
		menuWidget.bottomAnchor.absolute = 0;
		if (userWidget) {
			userWidget.bottomAnchor.absolute = 0;
		}
		bannerWidget.topAnchor.absolute = 0;
		bannerWidget.gameObject.SetActive (false);
	}

	public void SetBanner() {
		SetBanner (AMConfigsParser.AMBuildParamsInside.hasBanner);
	}

	public void SetBanner(bool value) {
		if (value) {
			ShowBanner ();
		} else {
			HideBanner ();
		}
	}
}
