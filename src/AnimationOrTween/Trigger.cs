namespace AnimationOrTween
{
	/// <summary>
	/// Used to determine what events will trigger the tween.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// The input or activation events that can start a tween. The True and False variants fire
		/// on only one edge.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
