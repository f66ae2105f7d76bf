/*
 * Keeps the recipe lists and the craft panel's selection. SelectRecipe first calls ResetSelect,
 * which clears the old outline and hides the slots, then fills the name, description and have/need
 * counts from the backpack. The craft button shows only when every count is met. CraftItem spends
 * the ingredients, adds one result, then calls SelectRecipe again on the same cell to refresh the
 * counts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Ocean
{
    /// <summary>
    /// ingredients and counts run in parallel: counts[i] units of ingredients[i].
    /// </summary>
    [Serializable]
    public class Recipe
    {
        public RecipeType type; //станция, нужная для крафта
        public ItemType result; //что получаем
        public ItemType[] ingredients; //что нужно
        public int[] counts; //сколько нужно
    }

    /// <summary>
    /// The craft panel. UIManager fills recipes with what the 28 cells show; the selected recipe is
    /// crafted from the backpack.
    /// </summary>
    public class Craft : MonoBehaviour
    {
        public Recipe[] tools;
        public Recipe[] build;
        public Recipe[] items;
        public Recipe[] food;
        /// <summary>
        /// Indexed by craft cell id; the lookup by item skips null entries.
        /// </summary>
        public Recipe[] recipes = new Recipe[28];

        public Image[] tabs;
        public Text txtName;
        public Text txtDescription;
        public Image[] imgIngredients;
        public Text[] txtIngredients;
        public GameObject btnCraft;

        Recipe selected;
        /// <summary>
        /// -1 means no selection, and ResetSelect checks it before hiding an outline.
        /// </summary>
        int selectedId = -1;

        public void SelectTab(int id)
        {
            for (int i = 0; i < tabs.Length; i++)
            {
                // An id outside the tab range hides every mark.
                tabs[i].enabled = i == id;
            }
            ResetSelect();
        }

        /// <summary>
        /// Shows the recipe in craft cell id; the craft button is shown only when the backpack holds
        /// every ingredient.
        /// </summary>
        public void SelectRecipe(int id, int group)
        {
            ResetSelect();
            selected = recipes[id];
            selectedId = id;
            UIManager.Instance.ShowCellOutlineCraft(id);
            ItemInfo info = ItemManager.Instance.GetItemInfoByType(selected.result);
            txtName.text = info.name;
            txtDescription.text = info.description;
            bool canCraft = true;
            for (int i = 0; i < selected.ingredients.Length; i++)
            {
                int count = GameManager.Instance.inventory.GetItemCount(selected.ingredients[i]);
                imgIngredients[i].gameObject.SetActive(true);
                imgIngredients[i].sprite = ItemManager.Instance.GetItemInfoByType(selected.ingredients[i]).sprite;
                // Shows have over need: holding 1 of 2 boards shows "1/2" and clears canCraft.
                // Slots beyond the recipe's ingredients stay hidden from ResetSelect.
                txtIngredients[i].text = count + "/" + selected.counts[i];
                if (count < selected.counts[i])
                {
                    canCraft = false;
                }
            }
            btnCraft.SetActive(canCraft);
        }

        public void SelectRecipe(ItemType item, int id)
        {
            // Takes the first cell whose result matches; does nothing when no cell matches.
            for (int i = 0; i < recipes.Length; i++)
            {
                if (recipes[i] != null && recipes[i].result == item)
                {
                    SelectRecipe(i, id);
                    return;
                }
            }
        }

        public void ResetSelect()
        {
            if (selectedId >= 0)
            {
                UIManager.Instance.HideCellOutlineCraft(selectedId);
            }
            selected = null;
            selectedId = -1;
            txtName.text = "";
            txtDescription.text = "";
            foreach (Image i in imgIngredients)
            {
                i.gameObject.SetActive(false);
            }
            btnCraft.SetActive(false);
        }

        /// <summary>
        /// The craft button: takes the ingredients out of the backpack and adds the result.
        /// </summary>
        public void CraftItem()
        {
            Inventory inventory = GameManager.Instance.inventory;
            for (int i = 0; i < selected.ingredients.Length; i++)
            {
                // Removes one unit per call, so a WORKBENCH recipe makes six RemoveItem calls
                // before one WORKBENCH is added.
                for (int j = 0; j < selected.counts[i]; j++)
                {
                    inventory.RemoveItem(selected.ingredients[i]);
                }
            }
            inventory.AddItem(selected.result, 1);
            GameManager.Instance.missions.SetMission(2);
            // Writes the backpack's new result count into child 1 of the selected craft cell.
            UIManager.Instance.cellCraft.GetChild(selectedId).GetChild(1).GetComponent<Text>().text = inventory.GetItemCount(selected.result).ToString();
            SelectRecipe(selectedId, 0);
        }
    }
}
