/// <summary>
/// The platform a build is made for, chosen on PlataformManager.
/// </summary>
public enum PlataformTarget {
	IOS,
	ANDROID,
	EDITOR
}
