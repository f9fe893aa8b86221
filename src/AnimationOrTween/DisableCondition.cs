namespace AnimationOrTween
{
	/// <summary>
	/// Condition for the object disabling itself after the animation has finished.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign matches the Direction value after which the object disables itself.
		/// </summary>
		DisableAfterReverse	 = -1,
		DoNotDisable		 =  0,
		DisableAfterForward	 =  1,
	}
}
