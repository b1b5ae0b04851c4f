// Stand-in for NGUI's widgets: UIRect (the shared alpha base), UIWidget, UILabel, UISprite, UIPanel.
// Plain data holders; nothing is drawn. `finalAlpha` is a host addition (the example asks it whether a label shows).
using UnityEngine;

/// <summary>Base of widgets and panels: anything with an alpha.</summary>
public abstract class UIRect : MonoBehaviour {
	[SerializeField] protected float mAlpha = 1f;

	public virtual float alpha {
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	/// <summary>Host addition: own alpha times every parent rect's alpha.</summary>
	public float finalAlpha {
		get {
			float a = alpha;
			Transform t = transform.parent;
			while (t != null) {
				UIRect r = t.GetComponent<UIRect>();
				if (r != null) a *= r.alpha;
				t = t.parent;
			}
			return a;
		}
	}
}

public class UIWidget : UIRect {
	public int width = 100;
	public int height = 100;

	public Vector2 localSize {
		get { return new Vector2(width, height); }
	}
}

public class UILabel : UIWidget {
	[SerializeField] string mText = "";

	public string text {
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

public class UISprite : UIWidget {
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;

	public string spriteName {
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public float fillAmount {
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UIPanel : UIRect {
}
