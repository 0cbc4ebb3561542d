/*
 * The states a touch control reports in its status field (the codes of Config's touch states).
 */
public static class GuiStatus {

	public const int Unactive = 0;	// no finger on the control
	public const int Start = 1;		// the finger just came down on it
	public const int Change = 2;	// the finger is held or moving
	public const int End = 5;		// the finger was lifted
}
