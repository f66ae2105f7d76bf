using UnityEngine;

namespace Ocean
{
    /// <summary>
    /// The player's vitals, weapon and build mode.
    /// </summary>
    public class Player : MonoBehaviour
    {
        public float hp = 100;
        public float maxHp = 100;
        public float food = 100;
        public float maxFood = 100;
        public float water = 100;
        public float maxWater = 100;
        public int xp;
        public bool isWater;
        public bool isBuilding;
        public int buildId;
        public Animator anim;
        public AudioClip impact;
        public AudioClip whoosh;
        public WeaponController weaponController;

        ItemType curWeapon = ItemType.FIST;
        ItemType oldWeapon = ItemType.FIST;
        ItemType buildItem;
        int buildLayer;
        GameObject preview;
        bool isDead;

        void Start()
        {
            SetWeapon(ItemType.FIST);
        }

        /// <summary>
        /// At 0 hp the lose screen opens once and time stops.
        /// </summary>
        public void TakeDamage(float damage)
        {
            hp -= damage;
            if (hp <= 0 && !isDead)
            {
                isDead = true;
                UIManager.Instance.Lose();
                Time.timeScale = 0f;
            }
        }

        public void AddFood(float _food, float _water)
        {
            food = Mathf.Min(food + _food, maxFood);
            water = Mathf.Min(water + _water, maxWater);
        }

        /// <summary>
        /// The revive after an ad.
        /// </summary>
        public void RewardFoodLose()
        {
            hp = maxHp;
            food = maxFood;
            water = maxWater;
            isDead = false;
        }

        /// <summary>
        /// Equips the item's weapon and remembers the one it replaced.
        /// </summary>
        public void SetWeapon(ItemType item)
        {
            oldWeapon = curWeapon;
            curWeapon = item;
            weaponController.SetWeapon(ItemManager.Instance.GetItemInfoByType(item).weaponId);
            UIManager.Instance.SetActionSprite(item);
        }

        public void SetOldWeapon()
        {
            SetWeapon(oldWeapon);
        }

        /// <summary>
        /// Goes back to the fist when the equipped weapon's last unit has left the backpack.
        /// </summary>
        public void CheckWeapon(int weaponId)
        {
            if (weaponController.oldId == weaponId && GameManager.Instance.inventory.GetItemCount(curWeapon) == 0)
            {
                SetWeapon(ItemType.FIST);
            }
        }

        /// <summary>
        /// layer is the physics layer on which the item may be placed.
        /// </summary>
        public void SetBuildingMode(ItemType item, int layer)
        {
            CancelPreview();
            isBuilding = true;
            buildItem = item;
            buildLayer = layer;
            buildId = 0;
            preview = Instantiate(ItemManager.Instance.GetItemInfoByType(item).buildPreview, transform.position, transform.rotation);
        }

        public void CancelBuild()
        {
            isBuilding = false;
            CancelPreview();
            UIManager.Instance.HideBuild();
        }

        void CancelPreview()
        {
            if (preview != null)
            {
                Destroy(preview);
            }
        }
    }
}
