namespace AnimationOrTween
{
	/// <summary>
	/// Direction the animation will play.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The sign gives the play direction, and 0 means the current direction is flipped.
		/// </summary>
		Reverse	 = -1,
		Toggle	 =  0,
		Forward	 =  1,
	}
}
