/*
 * Enemy whose death particle has zero rotation and which also gives the hero enemy0Exp when
 * scoring, multiplied by 5 while the hero is WeakVer.
 */
using UnityEngine;

public class Enemy_enemy0 : Enemy {
	protected Vector3 particleRotate0 = new Vector3 (0f, 0f, 0f);
	public int enemy0Exp = 2;

	void Awake()
	{
		// Copies the inspector value into the base field before any Start runs.
		enemyExp = enemy0Exp;
	}

	protected  override void Start()
	{
		base.Start ();

		ptc.transform.eulerAngles = particleRotate0;
	}

	protected override void AddPoint()
	{
		base.AddPoint ();

		if (scrollMng.hero.currentVersion == HeroScript.HeroVersion.WeakVer) {
			enemy0Exp *= 5;
		}
		scrollMng.hero.AddExpAndLevelUp (enemy0Exp);
	}

	protected override void Update ()
	{
		base.Update ();
	}
}
