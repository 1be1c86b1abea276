/// <summary>
/// The dragons the player can fly; the water dragon is the one sold in the shop.
/// </summary>
public enum DragonsTypes {
	NormalDragon,
	WaterDragon
}
