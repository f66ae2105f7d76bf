/*
 * Plays the game scene through the World base class: every test starts with NewGame, drives the
 * game with Do command strings (clicks on named UI objects, axis values, waits in seconds) and
 * then checks game objects directly or the text that Host.Show renders for the screen. The tests
 * cover saving and continuing slots from the pause menu, the backpack, crafting and building,
 * losing and rewards, pickup messages, and the timed behaviour of sharks and floating debris. Show
 * checks match path-like labels such as Cells/Cell (0)/Count, so renaming a UI object or an icon
 * breaks them.
 */
using System;
using System.Linq;
using Ocean.Example;
using UnityEngine;
using Xunit;

namespace Ocean.Tests
{
    public class GameTests : World
    {
        /// <summary>
        /// Changes hp, xp, position, backpack, a build and the mission index, then goes to the menu
        /// and continues through the Slot button, so every value checked afterwards must come back
        /// from the save rather than from a fresh game.
        /// </summary>
        [Fact]
        public void ANewGameStartsFullAndEmptyAndContinuingRestoresTheSlot()
        {
            NewGame();
            Assert.Equal(100f, Player.hp);
            Assert.Empty(Backpack.inventoryCells);
            Assert.Equal("Catch floating debris with the hook", MissionText);
            Player.hp = 50;
            Player.xp = 7;
            Player.transform.position = new Vector3(0.5f, 1.37f, 0.8f);
            Backpack.AddItem(ItemType.BOARD, 5);
            Backpack.AddItem(ItemType.STONE, 2);
            // The workbench goes in through the save system only, and the later CheckCraft result
            // of 1 shows the reloaded bench counts as a crafting station.
            GameManager.Instance.saveSystem.AddBuild(new Vector3(1, 0, 3), Quaternion.identity, ItemType.WORKBENCH);
            GameManager.Instance.missions.curMissinon = 2;
            // The waits give each scene change time to finish before the next click or check.
            Do("click Pause", "click Menu", "wait 0.2", "click Slot", "wait 1");
            // A range rather than exactly 50 tolerates a small loss of hp during the waited time.
            Assert.InRange(Player.hp, 49f, 50f);
            Assert.Equal(7, Player.xp);
            Assert.Equal(0.8f, Player.transform.position.z, 2);
            Assert.Equal(5, Backpack.GetItemCount(ItemType.BOARD));
            Assert.Equal(2, Backpack.GetItemCount(ItemType.STONE));
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<Item>(), i => i.itemType == ItemType.WORKBENCH && Vector3.Distance(i.transform.position, new Vector3(1, 0, 3)) < 0.01f);
            Assert.Equal(1, GameManager.Instance.CheckCraft(RecipeType.WORKBENCH));
            // Mission index 2 reads back as the third mission text, Craft an item, matching the
            // order the mission test in PlayerTests walks through (hook, pick up, craft, build,
            // eat).
            Assert.Equal("Craft an item", MissionText);
        }

        /// <summary>
        /// Slot 0 is the first raft in the menu; the second game made with NewGame gets its own
        /// slot, and the WOOD added there must not appear when slot 0 is continued, which keeps its
        /// two cells (BOARD and STONE) and mission 3.
        /// </summary>
        [Fact]
        public void OneSlotsSaveDoesNotLeakIntoAnother()
        {
            NewGame();
            Backpack.AddItem(ItemType.BOARD, 1);
            Backpack.AddItem(ItemType.STONE, 1);
            GameManager.Instance.missions.curMissinon = 3;
            Do("click Pause", "click Menu", "wait 0.2", "click NewGame", "wait 1");
            Backpack.AddItem(ItemType.WOOD, 1);
            Do("click Pause", "click Menu", "wait 0.2", "click Slot 0", "wait 1");
            Assert.Equal(2, Backpack.inventoryCells.Count);
            Assert.Equal(3, GameManager.Instance.missions.curMissinon);
        }

        /// <summary>
        /// Pausing stops time and writes today's yy-MM-dd date under date1, the key for the slot
        /// this first game uses; Resume restores time, Restart must build a new GameManager with
        /// time running again, and the menu then shows that date on the raft's slot.
        /// </summary>
        [Fact]
        public void PauseSavesAndResumeRestartAndMenuWork()
        {
            NewGame();
            Do("click Pause");
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains("[PausePanel]", Host.Show());
            Assert.Equal(DateTime.Today.ToString("yy-MM-dd"), PlayerPrefs.GetString("date1"));
            Do("click Resume");
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("[Game]", Host.Show());
            GameManager first = GameManager.Instance;
            Do("click Pause", "click Restart", "wait 0.1");
            Assert.NotSame(first, GameManager.Instance);
            Assert.Equal(1f, Time.timeScale);
            Do("click Pause", "click Menu", "wait 0.1");
            Assert.Contains("Slot/Date: \"" + DateTime.Today.ToString("yy-MM-dd") + "\"", Host.Show());
        }

        /// <summary>
        /// The selected cell gets an outline and the Use button sprite tells whether the selection
        /// can be used: use_off for boards, use_on for fried fish.
        /// </summary>
        [Fact]
        public void BackpackShowsSelectsAndDeletes()
        {
            NewGame();
            Backpack.AddItem(ItemType.BOARD, 3);
            Backpack.AddItem(ItemType.FISH_FRIED, 2);
            Do("click Backpack");
            string screen = Host.Show();
            Assert.Contains("Cells/Cell (0)/Icon: <board>", screen);
            Assert.Contains("Cells/Cell (0)/Count: \"3\"", screen);
            Assert.Contains("Cells/Cell (1)/Icon: <fish_fried>", screen);
            Do("click Cell (0)");
            Assert.Contains("Cells/Cell (0)/Outline: <outline>", Host.Show());
            Assert.Contains("BackpackPanel/Use: <use_off>", Host.Show());
            Do("click Cell (1)");
            screen = Host.Show();
            Assert.DoesNotContain("Cells/Cell (0)/Outline", screen);
            Assert.Contains("Cells/Cell (1)/Outline: <outline>", screen);
            Assert.Contains("BackpackPanel/Use: <use_on>", screen);
            // Delete removes one unit, not the whole stack: two fried fish become one, and a
            // second delete empties the cell, which then disappears, leaving only the boards.
            Do("click BackpackPanel/Delete");
            Assert.Contains("Cells/Cell (1)/Count: \"1\"", Host.Show());
            Do("click Cell (1)", "click BackpackPanel/Delete");
            Assert.DoesNotContain("Cells/Cell (1)/Icon", Host.Show());
            Assert.Single(Backpack.inventoryCells);
        }

        /// <summary>
        /// Cell (4) holds no item, so clicking it clears the earlier selection; Use then does
        /// nothing and the fish count stays at 1.
        /// </summary>
        [Fact]
        public void SelectingACellPastTheEndSelectsNothing()
        {
            NewGame();
            Backpack.AddItem(ItemType.FISH_FRIED, 1);
            Do("click Backpack", "click Cell (0)", "click Cell (4)", "click BackpackPanel/Use");
            Assert.Equal(ItemType.EMPTY, Backpack.selectedItem);
            Assert.DoesNotContain("Outline", Host.Show());
            Assert.Equal(1, Backpack.GetItemCount(ItemType.FISH_FRIED));
        }

        /// <summary>
        /// One fried fish adds 20 food and 30 water: 50 becomes 70 and 50 becomes 80, with the
        /// ranges allowing for drain during the step, and only one of the two fish is eaten.
        /// </summary>
        [Fact]
        public void UsingFoodFeedsAndEatsOneUnit()
        {
            NewGame();
            Player.food = 50;
            Player.water = 50;
            Backpack.AddItem(ItemType.FISH_FRIED, 2);
            Do("click Backpack", "click Cell (0)", "click BackpackPanel/Use");
            Assert.InRange(Player.food, 69f, 70f);
            Assert.InRange(Player.water, 79f, 80f);
            Assert.Equal(1, Backpack.GetItemCount(ItemType.FISH_FRIED));
        }

        /// <summary>
        /// Weapon slot 1 holds the wooden lance and slot 0 the fist; only the equipped one's mesh
        /// is active and the attack button icon follows it.
        /// </summary>
        [Fact]
        public void UsingAWeaponEquipsItAndLosingItGoesBackToTheFist()
        {
            NewGame();
            WeaponController wc = Player.weaponController;
            Backpack.AddItem(ItemType.LANCE_WOOD, 1);
            Do("click Backpack", "click Cell (0)", "click BackpackPanel/Use");
            Assert.True(((Weapon)wc.weapons[1]).mesh.activeInHierarchy);
            Assert.False(((Weapon)wc.weapons[0]).mesh.activeInHierarchy);
            Assert.Contains("Game/Attack/Action: <lance_wood>", Host.Show());
            // Deleting the only lance while it is equipped must fall back to the fist once the
            // backpack closes.
            Do("click Backpack", "click Cell (0)", "click BackpackPanel/Delete", "click BackpackPanel/Close");
            Assert.Contains("Game/Attack/Action: <fist>", Host.Show());
            Assert.True(((Weapon)wc.weapons[0]).mesh.activeInHierarchy);
        }

        /// <summary>
        /// Using a build item turns on building, swaps the Hook label for the Build label and shows
        /// the kianka icon on the attack button; closing the backpack undoes all three.
        /// </summary>
        [Fact]
        public void ABuildItemEntersBuildModeAndTheBackpackLeavesIt()
        {
            NewGame();
            Backpack.AddItem(ItemType.FLOOR_WOOD, 1);
            Do("click Backpack", "click Cell (0)", "click BackpackPanel/Use");
            string screen = Host.Show();
            Assert.True(Player.isBuilding);
            Assert.Contains("Game/Build/Label", screen);
            Assert.DoesNotContain("Game/Hook/Label", screen);
            Assert.Contains("Game/Attack/Action: <kianka>", screen);
            Do("click Backpack", "click BackpackPanel/Close");
            screen = Host.Show();
            Assert.False(Player.isBuilding);
            Assert.Contains("Game/Hook/Label", screen);
            Assert.DoesNotContain("Game/Build/Label", screen);
            Assert.Contains("Game/Attack/Action: <fist>", screen);
        }

        /// <summary>
        /// With four boards and no stations the Items list stops after cell 1, and kianka in cell 1
        /// cannot be made because its one ingredient is at 0/1, so no CraftButton appears.
        /// </summary>
        [Fact]
        public void CraftListsWhatTheStationsAllowAndCraftsFromTheBackpack()
        {
            NewGame();
            Backpack.AddItem(ItemType.BOARD, 4);
            Do("click Craft");
            string screen = Host.Show();
            Assert.Contains("CraftCells/Cell (1)/Icon: <kianka>", screen);
            Assert.DoesNotContain("CraftCells/Cell (2)/Icon", screen);
            Do("click CraftCells/Cell (1)");
            screen = Host.Show();
            Assert.Contains("CraftCells/Cell (1)/Outline", screen);
            Assert.Contains("CraftPanel/Name: \"Kianka\"", screen);
            Assert.Contains("Ingredient (1)/Count: \"0/1\"", screen);
            Assert.DoesNotContain("CraftButton", screen);
            // Cell 0 crafts a wooden lance from three boards: 4 boards leave 1, the ingredient
            // line reads 1/3, and the button hides again because 1 is too few.
            Do("click CraftCells/Cell (0)", "click CraftButton");
            Assert.Equal(1, Backpack.GetItemCount(ItemType.BOARD));
            Assert.Equal(1, Backpack.GetItemCount(ItemType.LANCE_WOOD));
            screen = Host.Show();
            Assert.Contains("CraftCells/Cell (0)/Count: \"1\"", screen);
            Assert.Contains("Ingredient (0)/Count: \"1/3\"", screen);
            Assert.DoesNotContain("CraftButton", screen);
            // Adding a workbench unlocks more recipes: the Tools tab reaches cell 3 with the iron
            // lance, switching tabs clears the selection and its name, and the Items tab still
            // stops before cell 2.
            GameManager.Instance.AddCraft(ItemType.WORKBENCH);
            Do("click CraftPanel/Tools");
            screen = Host.Show();
            Assert.Contains("CraftCells/Cell (3)/Icon: <lance_iron>", screen);
            Assert.Contains("CraftPanel/Name: \"\"", screen);
            Assert.DoesNotContain("CraftCells/Cell (0)/Outline", screen);
            Do("click CraftPanel/Items");
            Assert.DoesNotContain("CraftCells/Cell (2)/Icon", Host.Show());
        }

        /// <summary>
        /// EMPTY recipes need no station, so CheckCraft gives 1 even in a fresh game; a campfire
        /// placed on the raft and registered with AddCraft is dropped again once 100 damage
        /// destroys it, and one campfire returns to the backpack.
        /// </summary>
        [Fact]
        public void CheckCraftAlwaysAllowsEmptyAndDropsADestroyedStation()
        {
            NewGame();
            Assert.Equal(1, GameManager.Instance.CheckCraft(RecipeType.EMPTY));
            Assert.Equal(0, GameManager.Instance.CheckCraft(RecipeType.CAMPFIRE));
            GameObject prefab = ItemManager.Instance.GetItemInfoByType(ItemType.CAMPFIRE).prefab;
            Item fire = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity, GameManager.Instance.raft).GetComponent<Item>();
            GameManager.Instance.AddCraft(ItemType.CAMPFIRE);
            Do("wait 0.1");
            fire.Damage(100);
            Assert.Equal(0, GameManager.Instance.CheckCraft(RecipeType.CAMPFIRE));
            Assert.Equal(1, Backpack.GetItemCount(ItemType.CAMPFIRE));
        }

        /// <summary>
        /// 150 damage exceeds the full 100 hp, opening the lose panel with time stopped; revival
        /// after the ad is offered only once, so the second death shows no Revive, and No restarts
        /// with a new GameManager.
        /// </summary>
        [Fact]
        public void LoseRevivesOnceAfterTheAdAndRewardsRefill()
        {
            NewGame();
            Player.TakeDamage(150);
            Assert.Contains("[LosePanel]", Host.Show());
            Assert.Equal(0f, Time.timeScale);
            Do("click Revive/Yes");
            Assert.Equal(100f, Player.hp);
            Assert.Equal(1f, Time.timeScale);
            Player.TakeDamage(150);
            Assert.DoesNotContain("Revive", Host.Show());
            GameManager first = GameManager.Instance;
            Do("click LosePanel/No", "wait 0.1");
            Assert.NotSame(first, GameManager.Instance);

            Player.hp = 10;
            Player.food = 10;
            // The hp reward refills to 100; No on the food reward closes the panel and leaves food
            // at 10, compared to whole numbers so slight drain is tolerated.
            Do("click RewardHp", "click RewardPanel/Yes");
            Assert.Equal(100f, Player.hp);
            Do("click RewardFood", "click RewardPanel/No");
            Assert.DoesNotContain("[RewardPanel]", Host.Show());
            Assert.Equal(10f, Player.food, 0);
            // Clearing Ads.Instance.watched makes Yes grant nothing, so the refill depends on that
            // flag being set.
            Ads.Instance.watched = false;
            Do("click RewardFood", "click RewardPanel/Yes");
            Assert.Equal(10f, Player.food, 0);
            Do("click Shop");
            Assert.Contains("[ShopPanel]", Host.Show());
            Do("click ShopPanel/Close");
            Assert.DoesNotContain("[ShopPanel]", Host.Show());
        }

        /// <summary>
        /// Seven pickups with counts 1 to 7, of the seven types from GOLD on in the enum, overflow
        /// the five message rows: the first five show 1 to 5, three seconds later a row with 6 has
        /// moved in, and by about fifteen seconds all are gone.
        /// </summary>
        [Fact]
        public void PickupMessagesSlideInFiveAtATimeWithTheirCounts()
        {
            NewGame();
            for (int i = 0; i < 7; i++) Backpack.AddItem(ItemType.GOLD + i, i + 1);
            Do("wait 0.1");
            // Child 5 of the message panel is the container the message rows are added to.
            Transform container = GameObject.FindObjectsOfType<UIManager>()[0].msgPanel.transform.GetChild(5);
            Assert.Equal(5, container.childCount);
            Assert.Equal("1", container.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("5", container.GetChild(4).GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
            Do("wait 3");
            Assert.Equal("6", container.GetChild(container.childCount - 1).GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
            Do("wait 12");
            Assert.Equal(0, container.childCount);
        }

        /// <summary>
        /// After five seconds a shark exists and for the next hundred seconds stays 4 to 15 units
        /// from the origin; 45 seconds after that the tile CheckRaft picked is destroyed, CheckRaft
        /// names another tile, and three FLOOR_WOOD items remain.
        /// </summary>
        [Fact]
        public void SharksCircleTheRaftThenBiteTheFarthestTileUntilItBreaks()
        {
            NewGame();
            Do("wait 5");
            Transform shark = UnityEngine.Object.FindObjectsOfType<Shark>()[0].transform;
            for (int i = 0; i < 20; i++)
            {
                Do("wait 5");
                float r = Vector3.Distance(Vector3.zero, shark.position);
                Assert.InRange(r, 4f, 15f);
            }
            Item tile = SharkManager.Instance.CheckRaft().GetComponent<Item>();
            Do("wait 45");
            // Compared with == because the variable still holds the destroyed object; the test
            // expects it to read as null.
            Assert.True(tile == null);
            Assert.NotNull(SharkManager.Instance.CheckRaft().GetComponent<Item>());
            Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Item>().Count(i => i.itemType == ItemType.FLOOR_WOOD));
        }

        /// <summary>
        /// The first floating item is at z 14 to 15.2 after five seconds and bobs within 0.15 of
        /// zero height; by 20 s it has broken on the raft while the third still drifts, and at 91 s
        /// (5 + 15 + 71) the third is past its 90 second life.
        /// </summary>
        [Fact]
        public void DebrisDriftsBobbingBreaksOnTheRaftAndIsGoneAfter90Seconds()
        {
            NewGame();
            WaterItem[] debris = UnityEngine.Object.FindObjectsOfType<WaterItem>();
            Do("wait 5");
            Assert.InRange(debris[0].transform.position.z, 14f, 15.2f);
            Assert.InRange(debris[0].transform.position.y, -0.15f, 0.15f);
            Do("wait 15");
            Assert.True(debris[0] == null);
            Assert.False(debris[2] == null);
            Do("wait 71");
            Assert.True(debris[2] == null);
        }
    }
}
