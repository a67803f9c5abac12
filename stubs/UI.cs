// Stand-in for the UI library's widgets (global namespace): roots, widgets with anchors and aspect
// settings, sprites and labels. They keep their values; nothing is laid out or drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	/// <summary>The roots that are alive.</summary>
	public static readonly List<UIRoot> list = new List<UIRoot>();

	public int manualHeight = 720;

	void Awake() { list.Add(this); }
	void OnDestroy() { list.Remove(this); }
}

public class UIWidget : MonoBehaviour
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
	public AspectRatioSource keepAspectRatio;
}

public class UISprite : UIWidget { }

public class UILabel : UIWidget
{
	public string text;
	public Font trueTypeFont;

	void Start() { OnStart(); }

	protected virtual void OnStart() { }
}
