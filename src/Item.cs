using UnityEngine;
namespace Ocean {
    /// <summary>
    /// A world object that can be damaged by the player or a shark. Only player damage gives the
    /// item back.
    /// </summary>
    public class Item : MonoBehaviour
    {
        public ItemType itemType;                                               //перечисление предметов в мире в ItemTypes
        public float health;                                                    //здоровье предмета если можно разрушить
        public bool canDamage;                                                  //разрушаемый
        public bool canPickup;                                                  //можно подобрать в инвентарь
        public GameObject diePrefab;                                            //Партикл при разрушении предмета

        float maxHealth;

        private void Start()
        {
            // The starting health is taken as the maximum, so it must be above 0 to avoid dividing
            // by zero in GetHealthPercent.
            maxHealth = health;
            if (itemType == ItemType.FLOOR_WOOD || itemType == ItemType.FLOOR_STONE || itemType == ItemType.FLOOR_IRON)
            {
                // Floor tiles register themselves as points the shark can target. Nothing shown
                // removes them again when the tile is destroyed.
                SharkManager.Instance.pointsRaft.Add(transform);                //добавление в список точек где может быть акулой в случае если это блок пола

            }

        }

        public void Damage(float damage)                                        //игрок атакует предмет
        {
            if (canDamage)

            {
                // Health can drop below 0, and the bar is updated before the death check, so the
                // UI may briefly show a negative percent.
                health -= damage;
                UIManager.Instance.DamageHealth(GetHealthPercent(), itemType);           //выводим хитбар на экран

                if (health <= 0)                                                
                {

                    UIManager.Instance.HideHealth();
                    Die();                                                      //уничтожаем предмет если здоров <= 0

                }


            }

        }

        /// <summary>
        /// Shark damage destroys the object without adding it to the inventory and without calling
        /// DeleteCraft.
        /// </summary>
        public void AttackShark(float damage)                                   //акула атакует предмет
        {
            if (canDamage)
            {
                health -= damage;

                if (health <= 0)
                {
                    if(diePrefab!=null)
                    Instantiate(diePrefab, transform.position, Quaternion.identity);    //партикл когда уничтожается

                    Destroy(gameObject);
                }


            }



        }

        /// <summary>
        /// The destroyed object goes back into the inventory as a single unit, and DeleteCraft is
        /// told about its type.
        /// </summary>
        private void Die()                                                          //метод уничтоножения, + добавить в инвентарь предмет
        {
            if (diePrefab != null)
                Instantiate(diePrefab, transform.position, Quaternion.identity);

            GameManager.Instance.inventory.AddItem(itemType,1);         

            GameManager.Instance.DeleteCraft(itemType);

            

            Destroy(gameObject);
        }
        
    
        public void Delete()                                                        //уничтожение предмета, например для изменения, замены или улучшения постройки
        {
            Destroy(gameObject);
        }

        public void Pickup()                                                        //подобрать предмет в инвентарь
        {
            GameManager.Instance.inventory.AddItem(itemType, 1);
            Destroy(gameObject);
        }

        /// <summary>
        /// For example, a maximum of 50 with health at 20 gives 0.4.
        /// </summary>
        public float GetHealthPercent()
        {
            return health / maxHealth;
        }

    }
}
