using UnityEngine;
using DG.Tweening;
using GameObjectExtention;

/// <summary>
/// ボスのMaxHPを管理してＨＰバーを増減させるスクリプト
/// </summary>
public class HpFillSpriteScript : MonoBehaviour {

	/// <summary>
	/// HPバーの画像。
	/// 赤バー→FrontSprite
	/// 青バー→BackSprite
	/// </summary>
	UISprite fillSprite_red;
	public UISprite fillSprite_blue;
	public UILabel damageLbl;


	private float _maxValue;
	private float _currentValue;

	private float _decreaseValue;
	private Vector2 _lblAppearPos;

	public float FrontTweenDuration;

	float endValue;

	void Start () {
	}

	public void SetValue(float maxValue,float currentValue)
	{
		_maxValue = maxValue;
		_currentValue = currentValue;
		endValue = currentValue;
		// Until SetValue has been called, the red sprite is null and no bar method can run.
		fillSprite_red = GetComponent<UISprite> ();
		fillSprite_red.fillAmount = _currentValue / _maxValue;
		fillSprite_blue.fillAmount = _currentValue / _maxValue;
	}
		
	/// <summary>
	/// ボスのダメージ量に応じてバーを動かす
	/// </summary>
	public void PlayBossDamagedDirection(float decreaseValue)
	{
		_decreaseValue = decreaseValue;
		// The end value is kept at 0 or above, but the damage label still shows the full amount. It
		// goes on from the last hit's end value, so a hit during an earlier tween keeps both.
		endValue = endValue - _decreaseValue;
		if (endValue <= 0) {
			endValue = 0;
		}

		string value = ((int)decreaseValue).ToString();
		GameObject lbl = damageLbl.gameObject.Duplicate ();
		lbl.GetComponent<AppearLblScript> ().AppearRiseFadeOut (value, 250f, 2.5f);

		// The red bar moves first; the blue bar then follows from the old value, so the lost part
		// is still shown for a moment.
		DOVirtual.Float(_currentValue, endValue, FrontTweenDuration, UpdateHandler).SetEase(Ease.OutQuart).OnComplete(BackFillSpriteTween);
	}


	void UpdateHandler(float value)
	{
		fillSprite_red.fillAmount = value / _maxValue;
	}

	 void BackFillSpriteTween()
	{
		DOVirtual.Float(_currentValue, endValue, 0.9f, UpdateHandler_back).SetEase(Ease.Linear);

		// _currentValue changes only when the red tween finishes, so the bars of a hit that comes
		// before then start from the old value.
		_currentValue = endValue;
	}
	void UpdateHandler_back(float value)
	{
		fillSprite_blue.fillAmount = value / _maxValue;
	}


	//倒された時のアニメーション
	public void ReviveFillSprite(float duration,float maxhp,float currenthp)
	{
		Sequence mySequence = DOTween.Sequence();
		// The red bar refills from empty to the old maximum; the new values are used only after
		// that.
		mySequence.Append(DOVirtual.Float(0, _maxValue, duration, UpdateHandler).SetEase(Ease.OutQuad));
		mySequence.AppendCallback (() => {
			BackBarFill(maxhp,currenthp);
		});
	}

	void BackBarFill(float maxHP,float currentHP)
	{
		fillSprite_blue.fillAmount = 1f;
		SetValue (maxHP, currentHP);
	}

	/// <summary>
	/// Works like PlayBossDamagedDirection but shows no damage number.
	/// </summary>
	public void PlayLastBossDamagedDirection(float decreaseValue)
	{
		_decreaseValue = decreaseValue;
		endValue = endValue - _decreaseValue;
		if (endValue <= 0) {
			endValue = 0;
		}

		DOVirtual.Float(_currentValue, endValue, FrontTweenDuration, UpdateHandler).SetEase(Ease.OutQuart).OnComplete(BackFillSpriteTween);
	}
}
