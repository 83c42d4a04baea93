/// <summary>
/// Lists the egg's states that the touch responder and game manager switch on.
/// </summary>
public enum EggState {
	Idle,
	Rolled,
	Splat,
	Nested
}
