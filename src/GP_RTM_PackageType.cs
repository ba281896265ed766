/// <summary>
/// Same reliable and unreliable pair as GP_RTM_MessageType, with uppercase names.
/// </summary>
public enum GP_RTM_PackageType {
	RELIABLE = 0,
	UNRELIABLE = 1
}
