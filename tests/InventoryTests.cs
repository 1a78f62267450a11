/*
 * Tests the inventory components in a scene built by Character, which registers a database holding
 * the hat and the gun and gives a character one attachment point per slot plus an InvEquipment.
 * Each test adds the component under test through the extra callback inside the same build. It
 * then drives that component with frames or OnClick messages and checks equipped items, storage
 * contents and attached model clones. The hat is made once, while gun is reassigned on every
 * Character call because its attachment only exists inside the build.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class InventoryTests {
	static InvBaseItem hat = new InvBaseItem { id = 1, name = "Stetson", slot = InvBaseItem.Slot.Hat, minItemLevel = 3, maxItemLevel = 5 };
	static InvBaseItem gun;

	/// <summary>
	/// A scene with a database of a hat and a gun, whose model is a prefab, and a character that
	/// wears them at attachment points.
	/// </summary>
	static InvEquipment Character(Action<GameObject> extra = null) {
		Play.Load("End");
		InvEquipment equipment = null;
		Engine.Build(() => {
			GameObject model = Scenes.Make("Colt", null, 0, 0);
			// Making the model a prefab is what makes attaching it produce the "Colt(Clone)"
			// instances that the tests look up under the weapon point.
			Engine.MakePrefab(model);
			gun = new InvBaseItem { id = 2, name = "Colt", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 9, attachment = model };
			Scenes.Add<InvDatabase>(Scenes.Make("Database", null, 0, 0)).items.AddRange(new[] { hat, gun });
			GameObject character = Scenes.Make("Character", null, 0, 0);
			foreach (InvBaseItem.Slot slot in new[] { InvBaseItem.Slot.Hat, InvBaseItem.Slot.Weapon }) {
				// Each point is a child of the character named after its slot, such as "Weapon
				// point", which is the name Point looks up.
				Scenes.Add<InvAttachmentPoint>(Scenes.Make(slot + " point", character, 1, 2), "slot", slot);
			}
			equipment = Scenes.Add<InvEquipment>(character);
			// extra runs inside the same build, after the InvEquipment is already on the
			// character.
			if (extra != null) {
				extra(character);
			}
		});
		return equipment;
	}

	static Transform Point(InvEquipment equipment, InvBaseItem.Slot slot) {
		return equipment.transform.Find(slot + " point");
	}

	[Fact]
	public void EquipItemsEquipsKnownIDsWarnsOfUnknownOnesAndRemovesItself() {
		// IDs 1 and 2 match the hat and the gun, while 99 matches nothing in the database and
		// should only produce a warning.
		InvEquipment equipment = Character(character => Scenes.Add<EquipItems>(character, "itemIDs", new[] { 1, 99, 2 }));
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		// Console output goes to log so the warning can be checked; the finally block restores it
		// even if a frame throws.
		Console.SetOut(log);
		try {
			Play.Frames(2);
		} finally {
			Console.SetOut(console);
		}
		Assert.Contains("Can't resolve the item ID of 99", log.ToString());
		InvGameItem worn = equipment.GetItem(InvBaseItem.Slot.Hat);
		Assert.Same(hat, worn.baseItem);
		// The hat's level must fall in its own range of 3 to 5, and its quality, cast to int, in 0
		// to 11.
		Assert.InRange(worn.itemLevel, 3, 5);
		Assert.InRange((int)worn.quality, 0, 11);
		Assert.Same(gun, equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem);
		Assert.NotNull(Point(equipment, InvBaseItem.Slot.Weapon).Find("Colt(Clone)"));
		// After equipping, EquipItems must have removed itself from the character.
		Assert.Null(equipment.GetComponent<EquipItems>());
	}

	[Fact]
	public void EquipRandomItemEquipsAnItemOfTheFirstDatabaseOnClickAndNothingWithoutEquipment() {
		EquipRandomItem button = null;
		InvEquipment equipment = Character(character => button = Scenes.Add<EquipRandomItem>(Scenes.Make("Button", null, 0, 0)));
		button.gameObject.SendMessage("OnClick");
		// With ?? both slots must be empty for this to pass, because no equipment was set yet.
		Assert.Null(equipment.GetItem(InvBaseItem.Slot.Hat) ?? equipment.GetItem(InvBaseItem.Slot.Weapon));
		button.equipment = equipment;
		button.gameObject.SendMessage("OnClick");
		// The random pick may be the hat or the gun, so whichever slot is filled is checked.
		InvGameItem item = equipment.GetItem(InvBaseItem.Slot.Hat) ?? equipment.GetItem(InvBaseItem.Slot.Weapon);
		Assert.InRange(item.itemLevel, item.baseItem.minItemLevel, item.baseItem.maxItemLevel);
	}

	[Fact]
	public void SlotClicksCarryAnItemFromStorageToTheMatchingEquipmentSlotOnly() {
		UIItemStorage storage = null;
		UIStorageSlot bag = null;
		UIEquipmentSlot head = null, holster = null;
		InvEquipment equipment = Character(character => {
			storage = Scenes.Add<UIItemStorage>(Scenes.Make("Storage", null, 0, 0));
			bag = Scenes.Add<UIStorageSlot>(Scenes.Make("Bag", null, 0, 0), "storage", storage, "slot", 0);
			head = Scenes.Add<UIEquipmentSlot>(Scenes.Make("Head", null, 0, 0), "slot", InvBaseItem.Slot.Hat);
			holster = Scenes.Add<UIEquipmentSlot>(Scenes.Make("Holster", null, 0, 0), "slot", InvBaseItem.Slot.Weapon);
		});
		head.equipment = equipment;
		holster.equipment = equipment;
		InvGameItem colt = new InvGameItem(2, gun);
		// Index maxItemCount is one past the last slot, so the storage rejects the item and hands
		// the same one back.
		Assert.Same(colt, storage.Replace(storage.maxItemCount, colt));
		storage.Replace(0, colt);
		bag.gameObject.SendMessage("OnClick");
		Assert.Null(storage.GetItem(0));
		// Clicking the hat slot while holding the gun must leave the hat slot empty.
		head.gameObject.SendMessage("OnClick");
		Assert.Null(equipment.GetItem(InvBaseItem.Slot.Hat));
		holster.gameObject.SendMessage("OnClick");
		Assert.Same(colt, equipment.GetItem(InvBaseItem.Slot.Weapon));
		Transform point = Point(equipment, InvBaseItem.Slot.Weapon);
		// The attached clone sits exactly at its point's position.
		Assert.Equal(point.position, point.Find("Colt(Clone)").position);
	}

	[Fact]
	public void AttachKeepsTheSameModelReplacesAnotherAndRemovesItOnNull() {
		InvAttachmentPoint point = Point(Character(), InvBaseItem.Slot.Hat).GetComponent<InvAttachmentPoint>();
		GameObject first = point.Attach(gun.attachment);
		Assert.Same(point.transform, first.transform.parent);
		// Attaching the same model again returns the existing instance instead of a new one.
		Assert.Same(first, point.Attach(gun.attachment));
		GameObject other = Scenes.Make("Sombrero", null, 0, 0);
		GameObject second = point.Attach(other);
		// The replaced instance is only gone a frame later; == null uses Unity's equality, which
		// is true for destroyed objects.
		Play.Frames(1);
		Assert.True(first == null);
		Assert.Same(point.transform, second.transform.parent);
		point.Attach(null);
		Play.Frames(1);
		Assert.True(second == null);
	}
}
