// Replaces part of NGUI, the UI library: one item, made from its kind.
public class InvGameItem {
	public enum Quality {
		Rusty,
		Battered,
		Worn,
		Plain,
		Sturdy,
		Fine,
		Polished,
		Engraved,
		Masterwork,
		Famous,
		Legendary,
		Mythic
	}

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Plain;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem) {
		this.id = id;
		this.baseItem = baseItem;
	}
}
