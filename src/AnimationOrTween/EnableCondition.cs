namespace AnimationOrTween
{
	/// <summary>
	/// What to do with disabled objects at the start of the animation.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Controls how a tween treats targets that are inactive when it starts.
		/// </summary>
		DoNothing			= 0,
		EnableThenPlay		= 1,
		IgnoreDisabledState	= 2,
	}
}
