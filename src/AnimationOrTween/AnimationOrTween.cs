namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the tween should play in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Sign gives the play direction; zero means flip from the current one.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Conditionals used for triggering action events.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Conditionals used for triggering action events.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches Direction: disable after finishing that way.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
