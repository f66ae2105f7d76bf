/*
 * Holds the table of item definitions as a scene singleton and answers lookups by item type. Awake
 * stores the instance, so Instance stays null until this object has woken.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Ocean { 
public class ItemManager : MonoBehaviour
{
    private static ItemManager instance;

        public List<ItemInfo> itemsInfo;
        
        

        public static ItemManager Instance
        {

        get { return instance; }



        }

        void Awake()
        {
        instance = this;
        }

        /// <summary>
        /// A linear search that returns the first entry with a matching type, or null when the type
        /// has no entry. Callers that read fields such as canUse therefore need every type they use
        /// to be listed.
        /// </summary>
        public ItemInfo GetItemInfoByType(ItemType itemType)
        {
        
        ItemInfo info = null;

        foreach(ItemInfo i in itemsInfo)
        {

            if (i.itemType == itemType)
            {
                info = i;
                break;       
            }


        }
        
        return info;
        }
}

    [System.Serializable]
    public class ItemInfo
    {
    public ItemType itemType; //тип предмета 
    public string name; //имя
    public string description; //описание
    public Sprite sprite; //иконка
    public GameObject prefab; //префаб 
    public bool canUse; //можно использовать
    public ItemGroup itemGroup; //группа предметов(оружие, еда, постройки)
    public int weaponId; // id оружия
    public GameObject buildPreview; //префаб для отображения размещения постройки
}
}
