/*
 * Plays the game scene from the player's side: each test starts with NewGame and moves, looks and
 * acts through axis and click commands, with Aim pointing the camera straight at a world point.
 * The tests cover turning, walking into the water and shark bites, picking up loose items,
 * attacking items and sharks, the hook, builds that survive a reload, hunger and thirst, and the
 * chain of missions.
 */
using System.Linq;
using Ocean.Example;
using UnityEngine;
using Xunit;

namespace Ocean.Tests
{
    public class PlayerTests : World
    {
        /// <summary>
        /// Turns the camera to face the target, then waits 0.04 s so a frame runs and look-based
        /// checks see the new aim.
        /// </summary>
        static void Aim(Vector3 target)
        {
            Player.cam.rotation = Quaternion.LookRotation(target - Player.cam.position);
            Do("wait 0.04");
        }

        /// <summary>
        /// Null once no shark exists, which lets the attack test stop swinging.
        /// </summary>
        static Transform Shark { get { return Object.FindObjectsOfType<Shark>().FirstOrDefault()?.transform; } }

        /// <summary>
        /// Mouse X of 1 for half a second turns 45 degrees, 90 a second; walking backwards two
        /// seconds ends at z -7.4 in the water, where within 15 s a shark bites hp below 95, and
        /// back on the raft hp stays the same for five seconds.
        /// </summary>
        [Fact]
        public void ThePlayerWalksTurnsSwimsAndASharkChasesAndBitesInTheWater()
        {
            NewGame();
            Do("axis Mouse X 1", "wait 0.5", "axis Mouse X 0");
            Assert.Equal(45f, Player.transform.rotation.eulerAngles.y, 0);
            Do("axis Mouse X -1", "wait 0.5", "axis Mouse X 0", "axis Vertical -1", "wait 2", "axis Vertical 0");
            Assert.Equal(-7.4f, Player.transform.position.z, 1);
            Assert.True(Player.isWater);
            Do("wait 15");
            Assert.InRange(Player.hp, 1f, 95f);
            Assert.Contains("Game/Hp: <bar_hp> fill 0.", Host.Show());
            Do("axis Vertical 1", "wait 2", "axis Vertical 0", "wait 1");
            Assert.False(Player.isWater);
            float hp = Player.hp;
            Do("wait 5");
            Assert.Equal(hp, Player.hp);
        }

        /// <summary>
        /// Looking down at the loose item shows the Pickup button; taking it gives one WOOD and
        /// hides the button, and aiming elsewhere keeps it hidden.
        /// </summary>
        [Fact]
        public void LookingAtALooseItemShowsPickupWhichPutsItIntoTheBackpack()
        {
            NewGame();
            Assert.DoesNotContain("Game/Pickup", Host.Show());
            Do("axis Mouse Y -1", "wait 0.5", "axis Mouse Y 0", "wait 0.04");
            Assert.Contains("Game/Pickup", Host.Show());
            Do("click Pickup", "wait 0.1");
            Assert.Equal(1, Backpack.GetItemCount(ItemType.WOOD));
            Assert.DoesNotContain("Game/Pickup", Host.Show());
            Aim(new Vector3(1, 0, -1));
            Assert.DoesNotContain("Game/Pickup", Host.Show());
        }

        /// <summary>
        /// One hit leaves the floor tile at fill 0.90, so ten hits break it and put one FLOOR_WOOD
        /// in the backpack; a swing at the sky plays whoosh.
        /// </summary>
        [Fact]
        public void AttackHitsAnItemOrASharkAndAMissWhooshes()
        {
            NewGame();
            Aim(new Vector3(1, 0.5f, -1));
            Do("click Attack", "wait 0.6");
            Assert.Contains("HealthBar/Fill: <bar_item> fill 0.90", Host.Show());
            Assert.Contains("HealthBar/Name: \"Floor wood\"", Host.Show());
            for (int i = 0; i < 9; i++) Do("click Attack", "wait 0.6");
            Assert.Equal(1, Backpack.GetItemCount(ItemType.FLOOR_WOOD));
            Aim(new Vector3(0, 10, 10));
            Assert.Contains("sound: whoosh", Printed("click Attack", "wait 0.6"));

            // Walking into the water draws the shark; up to ten aimed hits kill it for one MEAT,
            // and a new shark appears within 61 s.
            Do("axis Vertical -1", "wait 2", "axis Vertical 0", "wait 15");
            for (int i = 0; i < 10 && Shark != null; i++)
            {
                Aim(Shark.position);
                Do("click Attack", "wait 0.6");
            }
            Assert.Null(Shark);
            Assert.Equal(1, Backpack.GetItemCount(ItemType.MEAT));
            Do("wait 61");
            Assert.NotNull(Shark);
        }

        /// <summary>
        /// Right after the start no debris is in reach; nine seconds later the first is, and
        /// hooking it destroys it, adds one unit per entry of its itemTypes, shows a pickup message
        /// and leaves two floating items.
        /// </summary>
        [Fact]
        public void TheHookCatchesTheNearestDebrisWithinReach()
        {
            NewGame();
            Do("click Hook", "wait 0.1");
            Assert.Empty(Backpack.inventoryCells);
            WaterItem crate = Object.FindObjectsOfType<WaterItem>()[0];
            Do("wait 9", "click Hook", "wait 0.1");
            Assert.True(crate == null);
            Assert.Equal(crate.itemTypes.Length, Backpack.inventoryCells.Sum(c => c.count));
            Assert.Contains("Messages/Container/Message/Icon", Host.Show());
            Assert.Equal(2, Object.FindObjectsOfType<WaterItem>().Length);
        }

        /// <summary>
        /// Places one of two workbenches at the aimed point with local position (1, 1, -1) and 90
        /// degrees of yaw; build mode stays on until the second is placed, and continuing the slot
        /// must rebuild both benches with the same position and rotation.
        /// </summary>
        [Fact]
        public void TheBuildButtonPlacesTheBuildAtTheSnapPointAndItLoadsBack()
        {
            NewGame();
            Backpack.AddItem(ItemType.WORKBENCH, 2);
            Do("click Backpack", "click Cell (0)", "click BackpackPanel/Use");
            Player.buildId = 1;
            Aim(new Vector3(1, 1, -1));
            Do("click Build", "wait 0.1");
            Item bench = Object.FindObjectsOfType<Item>().First(i => i.itemType == ItemType.WORKBENCH);
            // Vectors are compared as their ToString text, so they match at the printed precision
            // instead of needing exact float equality.
            Assert.Equal(new Vector3(1, 1, -1).ToString(), bench.transform.localPosition.ToString());
            Assert.Equal(90f, bench.transform.rotation.eulerAngles.y, 0);
            Assert.Equal(1, GameManager.Instance.CheckCraft(RecipeType.WORKBENCH));
            Assert.Equal(1, Backpack.GetItemCount(ItemType.WORKBENCH));
            Assert.True(Player.isBuilding);
            Do("click Build", "wait 0.1");
            Assert.False(Player.isBuilding);
            Assert.DoesNotContain("Game/Build", Host.Show());
            Do("click Pause", "click Menu", "wait 0.2", "click Slot", "wait 1");
            Assert.Equal(2, GameManager.Instance.CheckCraft(RecipeType.WORKBENCH));
            bench = Object.FindObjectsOfType<Item>().First(i => i.itemType == ItemType.WORKBENCH);
            Assert.Equal(new Vector3(1, 1, -1).ToString(), bench.transform.position.ToString());
            Assert.Equal(90f, bench.transform.rotation.eulerAngles.y, 0);
        }

        /// <summary>
        /// Ten seconds drain food by 2 and water by 3 (0.2 and 0.3 a second), so the food bar reads
        /// 98 / 100 = 0.98; with no water and 1 hp, death follows within a second.
        /// </summary>
        [Fact]
        public void HungerAndThirstDrainTheBarsAndStarvingKills()
        {
            NewGame();
            Player.xp = 12;
            Player.food = Player.water = 100;
            Do("wait 10");
            Assert.InRange(Player.food, 97.9f, 98.1f);
            Assert.InRange(Player.water, 96.9f, 97.1f);
            Assert.Contains("Game/FoodBar: <bar_food> fill 0.98", Host.Show());
            Assert.Contains("Game/XP: \"12\"", Host.Show());
            Player.water = 0;
            Player.hp = 1;
            Do("wait 1");
            Assert.Contains("[LosePanel]", Host.Show());
        }

        /// <summary>
        /// Each mission advances on its own event, with 1.5 s after each for the next text: hooking
        /// debris, picking up, crafting, building, eating; after eating the mission panel hides,
        /// and no exception may be printed on the way.
        /// </summary>
        [Fact]
        public void MissionsAdvanceOnTheirEventsAndTheLastHidesThePanel()
        {
            NewGame();
            string printed = Printed("wait 10", "click Hook", "wait 1.5");
            Assert.Equal("Pick up an item on the raft", MissionText);
            printed += Printed("axis Mouse Y -1", "wait 0.5", "axis Mouse Y 0", "wait 0.04", "click Pickup", "wait 1.5");
            Assert.Equal("Craft an item", MissionText);
            printed += Printed("click Craft", "click CraftPanel/Items", "click CraftCells/Cell (0)", "click CraftButton", "click CraftPanel/Close", "wait 1.5");
            Assert.Equal("Place a build on the raft", MissionText);
            Backpack.AddItem(ItemType.FLOOR_WOOD, 1);
            // The new FLOOR_WOOD is chosen by the last cell index, where the test expects the
            // added item to land.
            printed += Printed("click Backpack", "click Cell (" + (Backpack.inventoryCells.Count - 1) + ")", "click BackpackPanel/Use");
            Aim(new Vector3(1, 0, 3));
            printed += Printed("click Build", "wait 1.5");
            Assert.Equal("Eat something", MissionText);
            Backpack.AddItem(ItemType.FISH_FRIED, 1);
            printed += Printed("click Backpack", "click Cell (" + (Backpack.inventoryCells.Count - 1) + ")", "click BackpackPanel/Use", "wait 1.5");
            Assert.False(GameManager.Instance.missions.misPanel.activeInHierarchy);
            Assert.DoesNotContain("Exception", printed);
        }
    }
}
