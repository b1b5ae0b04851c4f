/*
 * Enemy that adds nothing to the base class Start and Update.
 */
using UnityEngine;

public class Enemy_enemy1 : Enemy {
	protected override void Start()
	{
		base.Start ();
	}

	protected override void Update ()
	{
		base.Update ();
	}

}
