using UnityEngine;

namespace Ocean
{
    /// <summary>
    /// Scene-wide access point of the game scene. Start loads the slot chosen in the menu, and the
    /// crafting stations that stand are counted here.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        private static GameManager instance;

        public static GameManager Instance
        {
            get { return instance; }
        }

        public Player player;
        public Inventory inventory;
        public MissionController missions;
        public Transform raft;
        public SaveSystem saveSystem;

        int slot;
        int[] crafts = new int[4];

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            saveSystem.Init();
            // One-based, set by MenuManager.
            slot = PlayerPrefs.GetInt("slot", 1);
            if (PlayerPrefs.GetInt("load", 0) == 1)
            {
                saveSystem.Load(slot);
            }
        }

        public void Save()
        {
            saveSystem.Save(slot);
        }

        public void AddCraft(ItemType item)
        {
            crafts[(int)GetRecipeType(item)]++;
        }

        public void DeleteCraft(ItemType item)
        {
            crafts[(int)GetRecipeType(item)]--;
        }

        /// <summary>
        /// How many stations of that type stand. EMPTY needs none and is always available.
        /// </summary>
        public int CheckCraft(RecipeType type)
        {
            return type == RecipeType.EMPTY ? 1 : crafts[(int)type];
        }

        RecipeType GetRecipeType(ItemType item)
        {
            switch (item)
            {
                case ItemType.WORKBENCH:
                    return RecipeType.WORKBENCH;
                case ItemType.CAMPFIRE:
                    return RecipeType.CAMPFIRE;
                case ItemType.FURNACE:
                    return RecipeType.FURNACE;
                default:
                    return RecipeType.EMPTY;
            }
        }
    }
}
