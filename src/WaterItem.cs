/*
 * Drives a floating pickup in the water that drifts forward, bobs and despawns after 90 seconds.
 * Start picks its contents by type: 1 gives one or two boards, and 0 or any other value gives a
 * crate of one to four random raw materials. Until isHook is set, the item moves along its forward
 * axis and is destroyed with a particle effect when it touches a collider tagged Item.
 */
using System;
using UnityEngine;

namespace Ocean
{
    public class WaterItem : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            // Child 1 is the break effect, played when the item is destroyed on contact.
            this.destroyParticle = this.transform.GetChild(1).gameObject;
            switch (this.type)
            {
                // 0 and any unlisted value both give a crate; only 1 gives wood.
                case 0:
                    this.InitBox();
                    break;
                case 1:
                    this.InitWood();
                    break;
                default:
                    this.InitBox();
                    break;
            }
            // Removes the item after 90 s even if never picked up.
            Destroy(base.gameObject, 90f);
        }

        private void InitBox()
        {
            // Random.Range with ints excludes the maximum, so a crate holds 1 to 4 items,
            // duplicates allowed.
            this.itemTypes = new ItemType[UnityEngine.Random.Range(1, 5)];
            for (int i = 0; i < this.itemTypes.Length; i++)
            {
                // GOLD through HERB in ItemType; TABLE is excluded.
                this.itemTypes[i] = (ItemType)UnityEngine.Random.Range((int)ItemType.GOLD, (int)ItemType.TABLE);
            }
        }

        private void InitWood()
        {
            // 1 or 2 boards, as the maximum 3 is excluded.
            this.itemTypes = new ItemType[UnityEngine.Random.Range(1, 3)];
            for (int i = 0; i < this.itemTypes.Length; i++)
            {
                this.itemTypes[i] = ItemType.BOARD;
            }
        }

        // Update is called once per frame
        void Update()
        {
            // A hooked item stops moving here and is left where the hook places it.
            if (!isHook)
            {
                this.timer += Time.deltaTime * 3f;
                base.transform.position += base.transform.forward * this.speed * Time.deltaTime;
                // Height is set outright rather than offset, so the item bobs between -0.15 and
                // 0.15 around world y 0; timer grows 3 per second, giving one bob about every 2.1
                // s.
                base.transform.position = new Vector3(transform.position.x, Mathf.Sin(this.timer) * 0.15f, base.transform.position.z);
            }
          
        }

        /// <summary>
        /// Ignored while hooked; otherwise any contact with an Item-tagged collider breaks this
        /// item.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (!isHook && other.tag == "Item")
            {
                // Unparenting keeps the effect alive after this GameObject is destroyed.
                this.destroyParticle.transform.parent = null;
                this.destroyParticle.SetActive(true);
                Destroy(base.gameObject);
            }
        }

        public float speed = 1f;
        private GameObject destroyParticle;
        public bool isHook;
        public ItemType[] itemTypes;
        private float timer;
        public int type;
    }


}
