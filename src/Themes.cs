/// <summary>
/// The four looks of the river and its props; the game rotates through them at score steps.
/// </summary>
public enum Themes {
	Medieval,
	Oriental,
	Ocean,
	Desert
}
