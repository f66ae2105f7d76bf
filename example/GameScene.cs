/*
 * Builds the game scene in code. Items runs first: it turns every ItemType into an ItemInfo and,
 * for build items, a prefab under an inactive root. Game then wires GameManager, the raft, the
 * floating debris, the player with its weapons, the sharks, the recipes and every UI canvas. The
 * order matters: floor tiles come from the FLOOR_WOOD prefab that Items made, and each button
 * listener binds to an object built earlier in Game. Obj, Btn, Img, Label and NewCanvas are the
 * helpers in Scenes.cs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ocean.Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Both arrays are read with the same index: snapLayers[i] goes with snapOffsets[i], so
        /// they must keep equal length. Player's build raycast hits these snap spheres through its
        /// layer mask and moves the preview to the snap's position.
        /// </summary>
        static readonly int[] snapLayers = { 12, 13, 14, 16, 17 };
        static readonly Vector3[] snapOffsets = { new Vector3(0, 0, 2), new Vector3(0, 1, 0), new Vector3(0, 3, 0), new Vector3(0, 1, 1), new Vector3(0, 1, -1) };

        static SphereCollider Sphere(GameObject go, float radius, int layer, string tag)
        {
            go.layer = layer;
            go.tag = tag;
            SphereCollider c = go.AddComponent<SphereCollider>();
            c.radius = radius;
            return c;
        }

        /// <summary>
        /// Reads ingredients as count, item pairs. For example, 1, IRON, 1, COAL gives counts {1,
        /// 1} and ingredients {IRON, COAL}. An odd trailing argument is dropped by the integer
        /// division, and a pair in the wrong order fails the unboxing casts at run time. A bare 0
        /// passed as type converts to any enum.
        /// </summary>
        static Recipe R(RecipeType type, ItemType result, params object[] ingredients)
        {
            var r = new Recipe { type = type, result = result, ingredients = new ItemType[ingredients.Length / 2], counts = new int[ingredients.Length / 2] };
            for (int i = 0; i < r.counts.Length; i++)
            {
                r.counts[i] = (int)ingredients[2 * i];
                r.ingredients[i] = (ItemType)ingredients[2 * i + 1];
            }
            return r;
        }

        /// <summary>
        /// Groups items by ranges of the ItemType declaration order, so a member inserted inside a
        /// range joins that group. TABLE is a build whatever its position. MEAT, FISH and POTATO
        /// are cut out of the food range and fall to OTHER.
        /// </summary>
        static ItemGroup Group(ItemType t)
        {
            if (t >= ItemType.FIST && t <= ItemType.HOOK) return ItemGroup.WEAPONS;
            if (t >= ItemType.BLOCK_WOOD && t <= ItemType.GARDEN || t == ItemType.TABLE) return ItemGroup.BUILDS;
            if (t >= ItemType.FISH_FRIED && t <= ItemType.PRESERVES && t != ItemType.MEAT && t != ItemType.FISH && t != ItemType.POTATO) return ItemGroup.FOOD;
            return ItemGroup.OTHER;
        }

        /// <summary>
        /// Indexed by the integer value of ItemGroup, so every group value must lie between 0 and
        /// 3, in the order of these strings.
        /// </summary>
        static readonly string[] descriptions = { "Material for crafting.", "A weapon or tool.", "A build for the raft.", "Restores food and water." };

        static ItemManager Items(Transform prefabs)
        {
            ItemManager im = Obj("ItemManager", null).AddComponent<ItemManager>();
            im.itemsInfo = new List<ItemInfo>();
            foreach (ItemType t in Enum.GetValues(typeof(ItemType)))
            {
                // Derives the display name from the enum name: FLOOR_WOOD becomes "floor wood" and
                // then "Floor wood". The sprite takes the lowercased enum name, "floor_wood".
                string n = t.ToString().Replace('_', ' ').ToLowerInvariant();
                var info = new ItemInfo { itemType = t, name = char.ToUpperInvariant(n[0]) + n.Substring(1), sprite = new Sprite(t.ToString().ToLowerInvariant()), itemGroup = Group(t) };
                info.description = descriptions[(int)info.itemGroup];
                info.canUse = info.itemGroup != ItemGroup.OTHER;
                // weaponsPrefab[i] is named after ItemType value i + 1 in Game, so an item of
                // value 3 selects weaponsPrefab[2]. Non-weapons get 0.
                info.weaponId = info.itemGroup == ItemGroup.WEAPONS ? (int)t - 1 : 0;
                if (info.itemGroup == ItemGroup.BUILDS)
                {
                    GameObject p = Obj(t.ToString(), prefabs);
                    Item item = p.AddComponent<Item>();
                    item.itemType = t;
                    item.health = 100;
                    item.canDamage = true;
                    // Layer 11 is the mask Player uses to find raft under its feet and items in
                    // front of the camera. Because of this, placed builds count as raft to stand
                    // on.
                    Sphere(p, 1f, 11, "Item");
                    for (int i = 0; i < snapLayers.Length; i++)
                    {
                        Vector3 o = snapOffsets[i];
                        Sphere(Obj("Snap (" + snapLayers[i] + ")", p.transform, o.x, o.y, o.z), 0.3f, snapLayers[i], "Untagged");
                    }
                    info.prefab = p;
                    info.buildPreview = Obj("Preview " + t, prefabs);
                }
                im.itemsInfo.Add(info);
            }
            return im;
        }

        public static void Game()
        {
            // Children of an inactive object are inactive, so templates parented here stay out of
            // play until instantiated.
            Transform prefabs = Obj("Prefabs", null).transform;
            prefabs.gameObject.SetActive(false);
            ItemManager im = Items(prefabs);

            GameObject gmGo = Obj("GameManager", null);
            GameManager gm = gmGo.AddComponent<GameManager>();
            gm.saveSystem = gmGo.AddComponent<SaveSystem>();
            gm.inventory = gmGo.AddComponent<Inventory>();
            gm.inventory.inventoryCells = new List<InventoryCell>();
            gmGo.AddComponent<Ads>();

            // The raft: four floor tiles and one loose item.
            gm.raft = Obj("Raft", null).transform;
            // Only BUILDS items get a prefab, so this needs FLOOR_WOOD to fall in Group's build
            // range; otherwise floor is null.
            GameObject floor = im.GetItemInfoByType(ItemType.FLOOR_WOOD).prefab;
            for (int i = 0; i < 4; i++)
                UnityEngine.Object.Instantiate(floor, new Vector3(i % 2 * 2 - 1, 0, i / 2 * 2 - 1), Quaternion.identity, gm.raft);
            GameObject loose = Obj("Wood", gm.raft, 0, 0.5f, 0);
            Sphere(loose, 0.3f, 11, "Item");
            Item looseItem = loose.AddComponent<Item>();
            looseItem.itemType = ItemType.WOOD;
            looseItem.health = 10;
            looseItem.canPickup = true;

            // Floating debris upstream, drifting toward the raft.
            float[,] debris = { { 0, 20, 0 }, { 1.5f, 28, 1 }, { -7, 24, 1 } };
            // Each debris row holds x, z and the WaterItem type. The 180 degree turn points
            // forward along minus z, toward the origin from z 20 to 28.
            for (int i = 0; i < 3; i++)
            {
                GameObject w = Obj("Debris (" + i + ")", null, debris[i, 0], 0, debris[i, 1]);
                w.transform.rotation = Quaternion.Euler(0, 180, 0);
                WaterItem wi = w.AddComponent<WaterItem>();
                wi.type = (int)debris[i, 2];
                // The trigger sphere is on layer 0, so Player's layer 11 rays pass through it.
                // Hook finds debris by distance over all WaterItems instead.
                Sphere(w, 0.5f, 0, "Untagged").isTrigger = true;
                Obj("Mesh", w.transform);
                Obj("BreakParticle", w.transform).SetActive(false);
            }

            // The player, its camera and one weapon per weaponId.
            GameObject pGo = Obj("Player", null, 0.17f, 1.37f, -1.4f);
            Player player = gm.player = pGo.AddComponent<Player>();
            player.anim = pGo.AddComponent<Animator>();
            player.impact = new AudioClip("impact");
            player.whoosh = new AudioClip("whoosh");
            Transform cam = player.cam = Obj("Camera", pGo.transform, 0, 0.5f, 0).transform;
            WeaponController wc = player.weaponController = pGo.AddComponent<WeaponController>();
            wc.weaponsPrefab = new GameObject[8];
            for (int i = 0; i < 8; i++)
            {
                GameObject wGo = wc.weaponsPrefab[i] = Obj("Weapon " + (ItemType)(i + 1), cam);
                Weapon weapon = wGo.AddComponent<Weapon>();
                weapon.mesh = Obj("Mesh", wGo.transform);
                weapon.mesh.SetActive(false);
                weapon.pointFire = Obj("PointFire", wGo.transform, 0, 0, 0.2f).transform;
                weapon.fireSource = wGo.AddComponent<AudioSource>();
                weapon.delayFire = 0.5f;
                weapon.force = i == 0 ? 10 : 20;
                weapon.distance = 3;
                weapon.bullets = 1000000;
                weapon.distortion = 0.02f;
            }

            // Sharks circle the raft below the floor.
            SharkManager sm = Obj("SharkManager", null).AddComponent<SharkManager>();
            sm.countSharks = 1;
            sm.pointsRaft = new List<Transform>();
            sm.parentPoints = Obj("SharkPoints", null).transform;
            // Places eight points 45 degrees apart on a circle of radius 9. For example, i = 0
            // gives (0, -1.5, 9) and i = 2 gives (9, -1.5, 0).
            for (int i = 0; i < 8; i++)
                Obj("Point (" + i + ")", sm.parentPoints, 9 * (float)Math.Sin(i * Math.PI / 4), -1.5f, 9 * (float)Math.Cos(i * Math.PI / 4));
            sm.startPoints = new List<Transform> { Obj("Start (0)", null, 14, -1.5f, 0).transform, Obj("Start (1)", null, -14, -1.5f, 0).transform };
            // The shark is a template under the inactive root and reaches SharkManager as
            // sm.shark. Its layer 11 collider lets Attack's raycast hit it.
            GameObject sharkGo = Obj("Shark", prefabs);
            Sphere(sharkGo, 0.5f, 11, "Shark");
            sharkGo.AddComponent<Rigidbody>();
            Shark shark = sharkGo.AddComponent<Shark>();
            shark.anim = sharkGo.AddComponent<Animator>();
            shark.pointCheck = Obj("PointCheck", sharkGo.transform, 0, 0, 1).transform;
            shark.speed = 2;
            shark.force = 5;
            shark.maxHp = 50;
            sm.shark = sharkGo;

            Craft craft = Obj("Craft", null).AddComponent<Craft>();
            // Each R call lists counts before items; for example, WORKBENCH needs 4 BOARD and 2
            // STONE. WORKBENCH, CAMPFIRE and FURNACE are the station types that
            // GameManager.AddCraft counts when one is built.
            craft.tools = new[] { R(0, ItemType.LANCE_WOOD, 3, ItemType.BOARD), R(0, ItemType.KIANKA, 2, ItemType.BOARD, 1, ItemType.STONE),
                R(RecipeType.WORKBENCH, ItemType.HOOK, 2, ItemType.BOARD, 1, ItemType.IRON), R(RecipeType.WORKBENCH, ItemType.LANCE_IRON, 2, ItemType.BOARD, 2, ItemType.BAR_IRON) };
            craft.build = new[] { R(0, ItemType.FLOOR_WOOD, 2, ItemType.BOARD), R(0, ItemType.WALL_WOOD, 3, ItemType.BOARD), R(0, ItemType.WORKBENCH, 4, ItemType.BOARD, 2, ItemType.STONE),
                R(0, ItemType.CAMPFIRE, 3, ItemType.BOARD), R(RecipeType.WORKBENCH, ItemType.FURNACE, 6, ItemType.STONE), R(RecipeType.WORKBENCH, ItemType.STAIRS_WOOD, 3, ItemType.BOARD) };
            craft.items = new[] { R(0, ItemType.BOARD, 1, ItemType.WOOD), R(RecipeType.FURNACE, ItemType.BAR_IRON, 1, ItemType.IRON, 1, ItemType.COAL), R(RecipeType.WORKBENCH, ItemType.PAPER, 2, ItemType.WOOD) };
            craft.food = new[] { R(RecipeType.CAMPFIRE, ItemType.MEAT_FRIED, 1, ItemType.MEAT), R(RecipeType.CAMPFIRE, ItemType.FISH_FRIED, 1, ItemType.FISH),
                R(RecipeType.CAMPFIRE, ItemType.SOUP_HERB, 2, ItemType.HERB, 1, ItemType.BOTTLE_WATER) };

            UIManager ui = Obj("UIManager", null).AddComponent<UIManager>();
            ui.inventrory = gm.inventory;
            ui.craftPad = craft;
            ui.maxCells = 10;
            ui.btnUseSprites = new[] { new Sprite("use_on"), new Sprite("use_off") };
            // The cell is built with no label, so its children are Icon, Count and Outline. Count
            // therefore sits at child index 1, the index Craft.CraftItem reads for a cell's count
            // text.
            ui.cellPrefab = Btn("Cell", prefabs, null, null).gameObject;
            Img("Icon", ui.cellPrefab.transform, null);
            Label("Count", ui.cellPrefab.transform, "");
            Img("Outline", ui.cellPrefab.transform, "outline").enabled = false;
            ui.msgPrefab = Obj("Message", prefabs);
            Label("Count", ui.msgPrefab.transform, "");
            Img("Icon", ui.msgPrefab.transform, null);

            // The HUD.
            ui.game = NewCanvas("Game", true);
            // Only the HUD canvas starts enabled; every panel built below starts disabled, so
            // Host.Show lists nothing under those panels.
            Transform g = ui.game.transform;
            ui.imageHp = Img("Hp", g, "bar_hp");
            ui.imageFood = Img("FoodBar", g, "bar_food");
            ui.imageWater = Img("Water", g, "bar_water");
            ui.txtXP = Label("XP", g, "0");
            Btn("Backpack", g, "Backpack", ui.OpenBackpack);
            Btn("Craft", g, "Craft", ui.OpenCraft);
            Btn("Pause", g, "Pause", ui.Pause);
            Btn("Shop", g, "Shop", ui.OpenShop);
            Btn("RewardHp", g, "Health", () => ui.OpenRewardPanel(0));
            Btn("RewardFood", g, "Food", () => ui.OpenRewardPanel(1));
            // The Action image lives inside the Attack button. Player.SetWeapon calls
            // SetActionSprite on every weapon change.
            ui.imgAction = Img("Action", Btn("Attack", g, "Attack", player.Attack).transform, null);
            ui.btnHook = Btn("Hook", g, "Hook", player.Hook).gameObject;
            ui.btnPickup = Btn("Pickup", g, "Pick up", player.Pickup).gameObject;
            // Player.Update shows or hides the pickup button each frame, depending on whether the
            // camera ray finds an Item with canPickup.
            ui.btnPickup.SetActive(false);
            ui.buildBtn = Btn("Build", g, "Build", player.Build).gameObject;
            ui.buildBtn.SetActive(false);
            MissionController mc = gm.missions = Obj("Missions", null).AddComponent<MissionController>();
            mc.misPanel = Obj("Mission", g);
            Label("Text", mc.misPanel.transform, "");
            // The list index is what SetMission takes: 0 from Player.Hook, 1 from Pickup, 2 from
            // Craft.CraftItem, 3 from Build and 4 from AddFood.
            mc.mission = new List<Mission>
            {
                new Mission { descriptionUS = "Catch floating debris with the hook", descriptionRU = "Поймайте плавающий мусор крюком" },
                new Mission { descriptionUS = "Pick up an item on the raft", descriptionRU = "Подберите предмет на плоту" },
                new Mission { descriptionUS = "Craft an item", descriptionRU = "Создайте предмет" },
                new Mission { descriptionUS = "Place a build on the raft", descriptionRU = "Поставьте постройку на плот" },
                new Mission { descriptionUS = "Eat something", descriptionRU = "Съешьте что-нибудь" },
            };
            ui.msgPanel = Obj("Messages", g);
            for (int i = 0; i < 5; i++) Obj("Slot (" + i + ")", ui.msgPanel.transform, 0, 1500 - 160 * i);
            Obj("Container", ui.msgPanel.transform);
            GameObject health = Obj("HealthBar", g);
            ui.hpItem = Img("Fill", health.transform, "bar_item");
            Label("Name", health.transform, "");
            health.SetActive(false);

            ui.backpack = NewCanvas("BackpackPanel", false);
            Transform b = ui.backpack.transform;
            ui.cellPad = Obj("Cells", b).transform;
            ui.btnUse = Btn("Use", b, "Use", gm.inventory.UseItem).gameObject.AddComponent<Image>();
            ui.btnDelete = Btn("Delete", b, "Delete", gm.inventory.DeleteItem).gameObject;
            ui.btnDelete.SetActive(false);
            ui.stats = new[] { Img("Hp", b, "bar_hp"), Img("FoodBar", b, "bar_food"), Img("Water", b, "bar_water") };
            ui.txtXPInv = Label("XP", b, "0");
            Btn("Close", b, "Close", ui.Resume);

            ui.craft = NewCanvas("CraftPanel", false);
            Transform c = ui.craft.transform;
            ui.cellCraft = Obj("CraftCells", c).transform;
            string[] tabs = { "Tools", "Builds", "Items", "Food" };
            // tabs and inits are paired by index. Each tab's Mark image becomes craft.tabs[i], and
            // Craft.SelectTab enables only the mark of the chosen id.
            UnityEngine.Events.UnityAction[] inits = { ui.InitTools, ui.InitBuilds, ui.InitItems, ui.InitFood };
            craft.tabs = new Image[4];
            for (int i = 0; i < 4; i++) craft.tabs[i] = Img("Mark", Btn(tabs[i], c, tabs[i], inits[i]).transform, "tab");
            craft.txtName = Label("Name", c, "");
            craft.txtDescription = Label("Description", c, "");
            // There are three ingredient slots, one per ingredient, so a recipe may list at most
            // three ingredients; the recipes here list at most two.
            craft.imgIngredients = new Image[3];
            craft.txtIngredients = new Text[3];
            for (int i = 0; i < 3; i++)
            {
                craft.imgIngredients[i] = Img("Ingredient (" + i + ")", c, null);
                craft.txtIngredients[i] = Label("Count", craft.imgIngredients[i].transform, "");
            }
            craft.btnCraft = Btn("CraftButton", c, "Craft", craft.CraftItem).gameObject;
            Btn("Close", c, "Close", ui.Resume);

            ui.pause = NewCanvas("PausePanel", false);
            Btn("Resume", ui.pause.transform, "Resume", ui.Resume);
            Btn("Restart", ui.pause.transform, "Restart", ui.Restart);
            Btn("Menu", ui.pause.transform, "Menu", ui.GoMenu);

            ui.lose = NewCanvas("LosePanel", false);
            // Passing true adds LocalTranslate, so this title and the panel prompts follow the
            // chosen language.
            Label("Title", ui.lose.transform, "You died", true);
            ui.rewardDeath = Obj("Revive", ui.lose.transform);
            Label("Label", ui.rewardDeath.transform, "Revive for an ad?", true);
            Btn("Yes", ui.rewardDeath.transform, "Yes", ui.BtnYes);
            Btn("No", ui.lose.transform, "Restart", ui.BtnNo);

            ui.shop = NewCanvas("ShopPanel", false);
            Label("Label", ui.shop.transform, "Coming soon", true);
            Btn("Close", ui.shop.transform, "Close", ui.Resume);

            ui.reward = NewCanvas("RewardPanel", false);
            Label("Label", ui.reward.transform, "Watch an ad for a reward?", true);
            Btn("Yes", ui.reward.transform, "Yes", ui.RewardYes);
            Btn("No", ui.reward.transform, "No", ui.RewardNo);
        }
    }
}
