using CnControls;
using UnityEngine;

namespace Ocean
{
    /// <summary>
    /// The player's vitals, weapon and build mode, moving and swimming, attack, hook, pickup and
    /// placing builds.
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
        public Transform cam;
        public float speed = 3;
        public float speedRot = 90;
        public float distance = 6; //дальность подбора и постройки
        public float hookDistance = 12;
        public float raftHeight = 1.37f;
        public float waterHeight = -0.5f;
        public float hunger = 0.2f; //сытость в секунду
        public float thirst = 0.3f; //вода в секунду
        public float starve = 2f; //урон в секунду, когда нет еды или воды

        ItemType curWeapon = ItemType.FIST;
        ItemType oldWeapon = ItemType.FIST;
        ItemType buildItem;
        int buildLayer;
        GameObject preview;
        Transform snap;
        Item pickup;
        bool isDead;

        void Start()
        {
            SetWeapon(ItemType.FIST);
        }

        void Update()
        {
            float dt = Time.deltaTime;
            transform.position += (transform.forward * CnInputManager.GetAxis("Vertical") + transform.right * CnInputManager.GetAxis("Horizontal")) * speed * dt;
            transform.rotation = transform.rotation * Quaternion.Euler(0, CnInputManager.GetAxis("Mouse X") * speedRot * dt, 0);
            cam.localRotation = cam.localRotation * Quaternion.Euler(-CnInputManager.GetAxis("Mouse Y") * speedRot * dt, 0, 0);

            // Raft parts stand above the water line at y 0; sharks swim below it.
            Vector3 p = transform.position;
            RaycastHit hit;
            isWater = !Physics.SphereCast(new Vector3(p.x, 5, p.z), 0.5f, Vector3.down, out hit, 5, 1 << 11);
            transform.position = new Vector3(p.x, isWater ? waterHeight : raftHeight, p.z);

            food = Mathf.Max(food - hunger * dt, 0);
            water = Mathf.Max(water - thirst * dt, 0);
            if (food <= 0 || water <= 0)
            {
                TakeDamage(starve * dt);
            }
            UIManager.Instance.UpdateVitals(hp / maxHp, food / maxFood, water / maxWater);
            UIManager.Instance.UpdatePlayerXP(xp);

            pickup = Physics.Raycast(cam.position, cam.forward, out hit, distance, 1 << 11) ? hit.collider.GetComponentInParent<Item>() : null;
            if (pickup != null && pickup.canPickup)
            {
                UIManager.Instance.ShowBtnPickup();
            }
            else
            {
                UIManager.Instance.HideBtnPickup();
            }

            if (isBuilding)
            {
                // The preview stands at the snap point on the build layer that the camera looks at.
                snap = Physics.Raycast(cam.position, cam.forward, out hit, distance, 1 << buildLayer) ? hit.collider.transform : null;
                if (snap != null)
                {
                    preview.transform.position = snap.position;
                    preview.transform.rotation = GameManager.Instance.raft.rotation * Quaternion.Euler(0, 90 * buildId, 0);
                }
            }
        }

        /// <summary>
        /// The action button: the equipped weapon aims at what the camera looks at and fires.
        /// </summary>
        public void Attack()
        {
            RaycastHit hit;
            Vector3 target = Physics.Raycast(cam.position, cam.forward, out hit, 100, 1 << 11) ? hit.point : cam.position + cam.forward * 100;
            weaponController.curweapon.SetTarget(target);
            weaponController.curweapon.Fire();
        }

        /// <summary>
        /// Catches the nearest floating item within reach and puts what it holds into the backpack.
        /// </summary>
        public void Hook()
        {
            WaterItem caught = null;
            float min = hookDistance;
            foreach (WaterItem i in FindObjectsOfType<WaterItem>())
            {
                float d = Vector3.Distance(transform.position, i.transform.position);
                if (d < min)
                {
                    min = d;
                    caught = i;
                }
            }
            if (caught == null)
            {
                return;
            }
            caught.isHook = true;
            foreach (ItemType i in caught.itemTypes)
            {
                GameManager.Instance.inventory.AddItem(i, 1);
            }
            Destroy(caught.gameObject);
            GameManager.Instance.missions.SetMission(0);
        }

        public void Pickup()
        {
            if (pickup != null && pickup.canPickup)
            {
                pickup.Pickup();
                GameManager.Instance.missions.SetMission(1);
            }
        }

        /// <summary>
        /// The build button: places the build at the snap point, under the raft, and records it.
        /// </summary>
        public void Build()
        {
            if (snap == null)
            {
                return;
            }
            Quaternion rot = preview.transform.rotation;
            GameObject build = Instantiate(ItemManager.Instance.GetItemInfoByType(buildItem).prefab, snap.position, rot, GameManager.Instance.raft);
            GameManager.Instance.saveSystem.AddBuild(build.transform.localPosition, rot, buildItem);
            GameManager.Instance.AddCraft(buildItem);
            GameManager.Instance.missions.SetMission(3);
            GameManager.Instance.inventory.RemoveItem(buildItem);
            if (GameManager.Instance.inventory.GetItemCount(buildItem) == 0)
            {
                CancelBuild();
            }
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
            GameManager.Instance.missions.SetMission(4);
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
            snap = null;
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
