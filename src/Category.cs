/// <summary>
/// The store category a build is made for, chosen on PlataformManager.
/// </summary>
public enum Category {
	Games,
	Entertainment,
	Debug
}
