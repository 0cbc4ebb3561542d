/// <summary>
/// Seven options for ADClass, numbered 0 to 6 in declaration order.
/// </summary>
public enum ADClass
{
	ShowTestNative,
	ShowTestTable,
	ShowADOnPlay,
	ShowADOnAnyWhere,
	ShowOPPO,
	ShowVIVO,
	ShowOV
}
