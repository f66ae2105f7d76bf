/*
 * Keeps the player's backpack as a list of cells, each holding an item type and a stack count, and
 * turns the selected cell into building, equipping or eating. AddItem stacks onto a matching cell
 * or appends a new one. RemoveItem takes one unit away and drops the cell once its count reaches
 * zero. SelectItem must run before UseItem or DeleteItem, because it records selectedItem and
 * isCanUse, which both of them read. Adding, selecting and removing all report to UIManager, and
 * per-type data comes from ItemManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace Ocean { 
public class Inventory : MonoBehaviour
    {

    
    /// <summary>
    /// Cell order follows the order in which item types were first added, and SelectItem addresses
    /// cells by this order.
    /// </summary>
    public List<InventoryCell> inventoryCells; //лист ячеек 10 
    public ItemType selectedItem; //выбранный предмет на инвентаре
    /// <summary>
    /// Zero-based index of the last outlined cell, kept so the next SelectItem can hide that
    /// outline before it shows a new one.
    /// </summary>
    int oldId;

    /// <summary>
    /// Cached canUse flag of the selected item; UseItem acts only when this is true and an item is
    /// selected.
    /// </summary>
    bool isCanUse;

   /// <summary>
   /// While true, UseItem returns without doing anything, but selection and deletion still work.
   /// </summary>
   public bool isHooked=false;
    /// <summary>
    /// The message is shown before the lookup, so it appears whether the item stacks or opens a new
    /// cell. Example: a cell holding 3 of a type, given 2 more, becomes one cell with 5.
    /// </summary>
    public void AddItem( ItemType itemType,int _count)   //метод добавления предмета
        {

        UIManager.Instance.MessageItem(itemType,_count);

        foreach(InventoryCell cell in inventoryCells)
        {
            if (cell.itemType == itemType) ////если уже есть такой предмет его нужно добавить
            {

                  cell.Add(_count);
                return;
            
            }

        }
        // Reached only when no cell matched, so a type normally occupies a single cell.
        inventoryCells.Add(new InventoryCell(itemType,_count));

        } 

    /// <summary>
    /// id is one-based, so id 1 selects inventoryCells[0]. Example: with 3 cells, id 3 selects
    /// index 2, while id 4 fails the bounds check and leaves nothing selected.
    /// </summary>
    public void SelectItem(int id)         //метод выбора предмета в инвентаре
        {
        // The selection and the old outline are cleared first, so an out-of-range id ends with no
        // item selected.
        selectedItem = ItemType.EMPTY;
        UIManager.Instance.HideCellOutline(oldId);

        if (inventoryCells.Count > id-1)
        {
            oldId = id-1;
            selectedItem = inventoryCells[id-1].itemType;
            UIManager.Instance.ShowCellOutline(id-1);
                 // isCanUse is reassigned only inside this branch, so an out-of-range id keeps its
                 // old value. UseItem also requires a non-empty selectedItem, so nothing can be
                 // used in that case.
                 if (ItemManager.Instance.GetItemInfoByType(selectedItem).canUse)  //публичная переменная canuse - если можно то отображаем кнопку Use в инвентаре
                {

                   
                    UIManager.Instance.ActiveUse();
                    isCanUse = true;
                }
                else
                {

                    isCanUse = false;
                }

        }

        }


    /// <summary>
    /// Works in two steps: the first switch puts the player into building mode with a per-type
    /// number, and the second switch acts on the item's group. Types missing from the first switch
    /// skip building mode but still reach the group step.
    /// </summary>
    public void UseItem()   //метод вызывается когда нажимаем "Use"
    {
   
        if (!isHooked) //если существ сейчас нападает, то использовать инвентарь нельзя
        {


            if (selectedItem != ItemType.EMPTY && isCanUse == true) //если предмет выбран и его можно использовать
            {
                // Floors pass 12, blocks 11, roofs 14, fences 16 and stairs 17, while walls,
                // windows, door walls and furniture pass 13.
                switch (selectedItem) //здесь для каждого предмета устанавливаем переменные для отображения превью в мире при установки
                {
                    case ItemType.FLOOR_WOOD:
                        GameManager.Instance.player.SetBuildingMode(selectedItem,12);
                        break;
                    case ItemType.FLOOR_STONE:
                        GameManager.Instance.player.SetBuildingMode(selectedItem,12);
                        break;
                    case ItemType.FLOOR_IRON:
                        GameManager.Instance.player.SetBuildingMode(selectedItem,12);
                        break;
                    case ItemType.WALL_WOOD:
                        GameManager.Instance.player.SetBuildingMode(selectedItem,13);
                        break;
                    case ItemType.WALL_STONE:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 13);
                        break;

                    case ItemType.WALL_IRON:
                        GameManager.Instance.player.SetBuildingMode(selectedItem,13);
                        break;
                    case ItemType.BLOCK_WOOD:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 11);
                        break;
                    case ItemType.BLOCK_STONE:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 11);
                        break;
                    case ItemType.BLOCK_IRON:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 11);
                        break;
                    case ItemType.ROOF_WOOD:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 14);
                        break;
                    case ItemType.ROOF_STONE:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 14);
                        break;
                    case ItemType.ROOF_IRON:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 14);
                        break;
                    case ItemType.WORKBENCH:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 13);
                        break;
                    case ItemType.CAMPFIRE:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 13);
                        break;
                    case ItemType.CHAIR:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 13);
                        break;
                    case ItemType.TABLE:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 13);
                        break;
                    case ItemType.BED:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 13);
                        break;
                    case ItemType.FURNACE:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 13);
                        break;
                    case ItemType.FENCE_WOOD:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 16);
                        break;
                    case ItemType.FENCE_STONE:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 16);
                        break;
                    case ItemType.FENCE_IRON:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 16);
                        break;
                    case ItemType.STAIRS_WOOD:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 17);
                            // Assigned after SetBuildingMode returns, so stairs always leave this
                            // case with buildId 1, whatever that call set.
                            GameManager.Instance.player.buildId = 1;

                        break;
                    case ItemType.STAIRS_STONE:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 17);
                            GameManager.Instance.player.buildId = 1;
                        break;
                    case ItemType.STAIRS_IRON:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 17);
                            GameManager.Instance.player.buildId = 1;
                        break;
                    case ItemType.WINDOW_WOOD:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 13);
                        break;
                    case ItemType.WINDOW_STONE:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 13);
                        break;
                    case ItemType.WINDOW_IRON:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 13);
                        break;
                    case ItemType.DOOR_WALL_WOOD:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 13);
                        break;
                    case ItemType.DOOR_WALL_STONE:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 13);
                        break;
                    case ItemType.DOOR_WALL_IRON:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 13);
                        break;
                    case ItemType.CUPBOARD:
                        GameManager.Instance.player.SetBuildingMode(selectedItem, 13);
                        break;
                    default:
                        break;
                }


                switch (ItemManager.Instance.GetItemInfoByType(selectedItem).itemGroup) //полученеи группы, угол для превью постройки, оружие,  еда.
                {
                    case ItemGroup.BUILDS:
                        UIManager.Instance.ShowBuild();
                        break;
                    case ItemGroup.WEAPONS:
                        // A weapon is equipped without being taken out of the inventory, and then
                        // the game is resumed.
                        GameManager.Instance.player.SetWeapon(selectedItem);
                        UIManager.Instance.Resume();

                        break;
                    case ItemGroup.FOOD:
                        // Eating calls AddFood(20, 30) and consumes exactly one unit through
                        // RemoveItem, which also refreshes the backpack UI.
                        GameManager.Instance.player.AddFood(20, 30);
                        RemoveItem(selectedItem);
                        break;

                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Removes only one unit of the selected item, and does nothing when no item is selected.
    /// </summary>
    public void DeleteItem() //удадить предмет 
        {
           
        if (selectedItem != ItemType.EMPTY)
            RemoveItem(selectedItem);


        }

     /// <summary>
     /// The loop has no break, so if several cells share the type, the last one is decremented.
     /// Example: a cell with count 1 drops to 0 and is removed from the list, while a cell with 4
     /// stays with 3.
     /// </summary>
     public void RemoveItem(ItemType itemType)
     {
        int index = -1;

        for (int i = 0; i < inventoryCells.Count; i++)
        {
            if (inventoryCells[i].itemType == itemType)
            {

                index = i;



            }

        }

        if (index != -1)
        {
            inventoryCells[index].Remove();
            if (inventoryCells[index].count == 0)
            {
                inventoryCells.RemoveAt(index);

            }
        }

        // The backpack UI is refreshed even when no matching cell was found.
        UIManager.Instance.UpdateBackPack();

        // Only weapons trigger CheckWeapon, which is passed the weaponId from the item's info
        // after the count has dropped.
        if (ItemManager.Instance.GetItemInfoByType(itemType).itemGroup == ItemGroup.WEAPONS)
        {
            GameManager.Instance.player.CheckWeapon(ItemManager.Instance.GetItemInfoByType(itemType).weaponId);
        }
        }

        /// <summary>
        /// Returns the count of the first matching cell, or 0 when the type is absent. Example:
        /// with one FLOOR_WOOD cell of 5, FLOOR_WOOD gives 5 and FLOOR_STONE gives 0.
        /// </summary>
        public int GetItemCount(ItemType itemType)      //меод для крафта, если не хватает для крафта, если хватает, кнопка доступна
    {
        int count = 0;
        
        foreach (InventoryCell i in inventoryCells)
        {

            
            if (i.itemType == itemType)
            {
                count = i.count;
                break;
            }


        }
        
    
        return count;       
    }

}

/// <summary>
/// Serializable so that Unity can show and save the cell list in the Inspector as part of
/// Inventory.
/// </summary>
[System.Serializable]
public class InventoryCell                                                        //класс ячейки в инвентаре
{
    public ItemType itemType;
    public int count;


    public InventoryCell(ItemType  newItemType,int _count)
    {
        count = _count;
        itemType = newItemType;

    }

    public void Add(int _count)
    {

        count = count+ _count;
    }

    /// <summary>
    /// Decrements by one with no lower bound, and RemoveItem checks for exactly zero afterwards to
    /// drop the cell.
    /// </summary>
    public void Remove()
    {

        count = count - 1;
    }


}
}
