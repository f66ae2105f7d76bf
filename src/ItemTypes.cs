/*
 * Enumerations for item kinds, recipe stations and item groups.
 */
namespace Ocean
{
    /// <summary>
    /// Values are implicit ordinals. WaterItem draws crate loot from GOLD up to TABLE, so inserting
    /// or reordering entries changes crate loot.
    /// </summary>
    public enum ItemType
    {
        /// <summary>
        /// UIManager.SetActionSprite treats EMPTY as no item and hides the action image, and
        /// UpdateBackPack resets the inventory selection to EMPTY.
        /// </summary>
        EMPTY,
        FIST,
        LANCE_WOOD,
        LANCE_IRON,
        FISHING,
        SIGNAL_PISTOL,
        TORCH,
        /// <summary>
        /// UIManager.ShowBuild equips this type on the player while build mode is open.
        /// </summary>
        KIANKA,
        HOOK,
        BLOCK_WOOD ,
        BLOCK_STONE,
        BLOCK_IRON,
        FLOOR_WOOD,
        FLOOR_STONE,
        FLOOR_IRON,
        WALL_WOOD,
        WALL_STONE ,
        WALL_IRON ,
        WINDOW_WOOD,
        WINDOW_STONE ,
        WINDOW_IRON ,
        DOOR_WALL_WOOD,
        DOOR_WALL_STONE ,
        DOOR_WALL_IRON ,
        STAIRS_WOOD,
        STAIRS_STONE ,
        STAIRS_IRON ,
        ROOF_WOOD,
        ROOF_STONE,
        ROOF_IRON,
        FENCE_WOOD,
        FENCE_STONE ,
        FENCE_IRON,
        CHAIR,
        CUPBOARD ,
        BED,
        WORKBENCH ,
        FURNACE,
        CAMPFIRE ,
        CAULDRON ,
        GARDEN,
        PAPER,
        BAR_IRON ,
        BAR_GOLD ,
        /// <summary>
        /// WaterItem.InitWood fills every floating wood pickup with this type only.
        /// </summary>
        BOARD ,
        FISH_FRIED,
        MEAT_FRIED ,
        POTATO_FRIED ,
        SOUP_FISH,
        SOUP_MEAT ,
        SOUP_HERB ,
        DESSERT,
        MEAT ,
        FISH ,
        POTATO ,
        WATERMELON,
        BANANA ,
        FIRSTAID ,
        BOTTLE_WATER ,
        PRESERVES,
        SEED_BANANA ,
        SEED_MELON,
        SEED_POTATO ,
        /// <summary>
        /// Lowest value WaterItem can roll for crate loot, as Random.Range with int arguments
        /// includes its minimum.
        /// </summary>
        GOLD,
        WOOD,
        POWDER ,
        STONE ,
        IRON ,
        COAL ,
        HERB,
        /// <summary>
        /// Upper bound of the crate loot roll; Random.Range with int arguments excludes its
        /// maximum, so crates never hold this type.
        /// </summary>
        TABLE 

    }

    public enum RecipeType
    {
        EMPTY,
        WORKBENCH,
        CAMPFIRE,
        FURNACE
    }

    public enum ItemGroup
    {
        OTHER,
        WEAPONS,
        BUILDS,
        FOOD
    }
}
