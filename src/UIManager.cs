/*
 * Drives the game's UI canvases: backpack grid, crafting grid, vitals bars, pickup popups, the
 * damaged-item health bar and pause, lose, shop and reward screens. Init spawns 28 crafting cells
 * and maxCells backpack cells from one prefab whose child 0 is the icon, child 1 the count text
 * and child 2 the outline. Each crafting tab packs the craftable recipes of one category from cell
 * 0 and stores them in craftPad.recipes so a cell's index finds its recipe. Pickup messages queue
 * in listMsg and Update feeds them into a five-slot popup coroutine. Screens switch through
 * HideAll, and every path out of Pause sets timeScale back to 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Ocean
{
    public class UIManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it is null before any UIManager wakes and holds the last one to do so.
        /// </summary>
        public static UIManager Instance
        {
            get
            {
                return instance;
            }
        }

        private void Awake()
        {
            UIManager.instance = this;
        }

        private void Start()
        {
            this.Init();
        }

        /// <summary>
        /// The crafting grid is built first; the backpack arrays are then sized from
        /// cellPad.childCount, which counts any children the pad already had as well as the
        /// maxCells new ones.
        /// </summary>
        private void Init()
        {
            this.InitCraftPad();
            for (int i = 0; i < this.maxCells; i++)
            {
                GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.cellPrefab, this.cellPad.position, Quaternion.identity, this.cellPad.transform);
                cell.name = "Cell (" + i.ToString() + ")";
                // A for loop shares one variable across iterations, so without this copy every
                // button's lambda would see the final value and call SelectItem(maxCells + 1).
                int id = i;
                cell.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    // SelectItem receives a one-based index: slot 0 passes 1.
                    this.SelectItem(id + 1);
                });
            }
            this.cells = new Image[this.cellPad.childCount];
            this.txtCells = new Text[this.cells.Length];
            for (int j = 0; j < this.cellPad.childCount; j++)
            {
                this.cells[j] = this.cellPad.GetChild(j).GetChild(0).GetComponent<Image>();
                this.txtCells[j] = this.cellPad.GetChild(j).GetChild(1).GetComponent<Text>();
            }
            // The health bar's parent is the panel that is shown and hidden; its child 1 holds the
            // damaged item's name.
            this.hpBack = this.hpItem.transform.parent.gameObject;
            this.txtItem = this.hpBack.transform.GetChild(1).GetComponent<Text>();
        }

        /// <summary>
        /// Exactly 28 cells are made here, and InitTools, InitBuilds, InitItems, InitFood and
        /// ClearAll all read children 0 to 27 of cellCraft.
        /// </summary>
        private void InitCraftPad()
        {
            for (int i = 0; i < 28; i++)
            {
                GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.cellPrefab, this.cellCraft.position, Quaternion.identity, this.cellCraft.transform);
                cell.name = "Cell (" + i.ToString() + ")";
            }
        }

        /// <summary>
        /// Looks up the sprite through ItemManager for any non-empty type.
        /// </summary>
        public void SetActionSprite(ItemType iType)
        {
            if (iType == ItemType.EMPTY)
            {
                this.imgAction.enabled = false;
                return;
            }
            this.imgAction.enabled = true;
            this.imgAction.sprite = ItemManager.Instance.GetItemInfoByType(iType).sprite;
        }

        /// <summary>
        /// Fills the grid with craftable tools, packed from cell 0 so recipes[k] matches cell k.
        /// Example: if tools 0 and 2 pass CheckCraft and tool 1 does not, cell 1 is blanked at i=1,
        /// then refilled with tool 2 at i=2, and cell 2 stays blank.
        /// </summary>
        public void InitTools()
        {
            // num counts craftable recipes found so far and is the next cell to fill.
            int num = 0;
            // Removes every listener first so listeners added below do not pile up with those from
            // the previous tab.
            this.ClearAll();
            for (int i = 0; i < 28; i++)
            {
                GameObject cell = this.cellCraft.transform.GetChild(i).gameObject;
                // An index beyond the tools array, or a recipe whose CheckCraft result is 0 or
                // less, leaves the cell blank.
                if (this.craftPad.tools.Length > i && GameManager.Instance.CheckCraft(this.craftPad.tools[i].type) > 0)
                {
                    // Cell i is blanked here too, as no later entry may refill it.
                    this.EmptyCell(cell);
                    cell = this.cellCraft.transform.GetChild(num).gameObject;
                    cell.transform.GetChild(0).gameObject.SetActive(true);
                    cell.transform.GetChild(1).gameObject.SetActive(true);
                    // recipes[num] is what CraftAction(num, 0) selects, so the cell index and the
                    // recipe slot must stay equal.
                    this.craftPad.recipes[num] = this.craftPad.tools[i];
                    cell.transform.GetChild(0).GetComponent<Image>().sprite = ItemManager.Instance.GetItemInfoByType(this.craftPad.recipes[num].result).sprite;
                    cell.transform.GetChild(1).GetComponent<Text>().text = this.inventrory.GetItemCount(this.craftPad.recipes[num].result).ToString();
                    // Copied per iteration for the same closure reason as in Init; num itself
                    // keeps changing.
                    int ids = num;
                    cell.GetComponent<Button>().onClick.AddListener(delegate ()
                    {
                        // Group 0 is passed for every tab; the tab itself is set by the SelectTab
                        // call after the loop.
                        this.CraftAction(ids, 0);
                    });
                    num++;
                }
                else
                {
                    this.EmptyCell(cell);
                }
            }
            // Tab 0 is the tools tab; InitBuilds, InitItems and InitFood use 1, 2 and 3.
            this.craftPad.SelectTab(0);
        }

        /// <summary>
        /// Same packing as InitTools, taken from craftPad.build and shown on tab 1.
        /// </summary>
        public void InitBuilds()
        {
            int num = 0;
            this.ClearAll();
            for (int i = 0; i < 28; i++)
            {
                GameObject cell = this.cellCraft.transform.GetChild(i).gameObject;
                if (this.craftPad.build.Length > i && GameManager.Instance.CheckCraft(this.craftPad.build[i].type) > 0)
                {
                    this.EmptyCell(cell);
                    cell = this.cellCraft.transform.GetChild(num).gameObject;
                    cell.transform.GetChild(0).gameObject.SetActive(true);
                    cell.transform.GetChild(1).gameObject.SetActive(true);
                    this.craftPad.recipes[num] = this.craftPad.build[i];
                    cell.transform.GetChild(0).GetComponent<Image>().sprite = ItemManager.Instance.GetItemInfoByType(this.craftPad.recipes[num].result).sprite;
                    cell.transform.GetChild(1).GetComponent<Text>().text = this.inventrory.GetItemCount(this.craftPad.recipes[num].result).ToString();
                    int ids = num;
                    cell.GetComponent<Button>().onClick.AddListener(delegate ()
                    {
                        this.CraftAction(ids, 0);
                    });
                    num++;
                }
                else
                {
                    this.EmptyCell(cell);
                }
            }
            this.craftPad.SelectTab(1);
        }

        /// <summary>
        /// Same packing as InitTools, taken from craftPad.items and shown on tab 2.
        /// </summary>
        public void InitItems()
        {
            int num = 0;
            this.ClearAll();
            for (int i = 0; i < 28; i++)
            {
                GameObject cell = this.cellCraft.transform.GetChild(i).gameObject;
                if (this.craftPad.items.Length > i && GameManager.Instance.CheckCraft(this.craftPad.items[i].type) > 0)
                {
                    this.EmptyCell(cell);
                    cell = this.cellCraft.transform.GetChild(num).gameObject;
                    cell.transform.GetChild(0).gameObject.SetActive(true);
                    cell.transform.GetChild(1).gameObject.SetActive(true);
                    this.craftPad.recipes[num] = this.craftPad.items[i];
                    cell.transform.GetChild(0).GetComponent<Image>().sprite = ItemManager.Instance.GetItemInfoByType(this.craftPad.recipes[num].result).sprite;
                    cell.transform.GetChild(1).GetComponent<Text>().text = this.inventrory.GetItemCount(this.craftPad.recipes[num].result).ToString();
                    int ids = num;
                    cell.GetComponent<Button>().onClick.AddListener(delegate ()
                    {
                        this.CraftAction(ids, 0);
                    });
                    num++;
                }
                else
                {
                    this.EmptyCell(cell);
                }
            }
            this.craftPad.SelectTab(2);
        }

        /// <summary>
        /// Same packing as InitTools, taken from craftPad.food and shown on tab 3.
        /// </summary>
        public void InitFood()
        {
            int num = 0;
            this.ClearAll();
            for (int i = 0; i < 28; i++)
            {
                GameObject cell = this.cellCraft.transform.GetChild(i).gameObject;
                if (this.craftPad.food.Length > i && GameManager.Instance.CheckCraft(this.craftPad.food[i].type) > 0)
                {
                    this.EmptyCell(cell);
                    cell = this.cellCraft.transform.GetChild(num).gameObject;
                    cell.transform.GetChild(0).gameObject.SetActive(true);
                    cell.transform.GetChild(1).gameObject.SetActive(true);
                    this.craftPad.recipes[num] = this.craftPad.food[i];
                    cell.transform.GetChild(0).GetComponent<Image>().sprite = ItemManager.Instance.GetItemInfoByType(this.craftPad.recipes[num].result).sprite;
                    cell.transform.GetChild(1).GetComponent<Text>().text = this.inventrory.GetItemCount(this.craftPad.recipes[num].result).ToString();
                    int ids = num;
                    cell.GetComponent<Button>().onClick.AddListener(delegate ()
                    {
                        this.CraftAction(ids, 0);
                    });
                    num++;
                }
                else
                {
                    this.EmptyCell(cell);
                }
            }
            this.craftPad.SelectTab(3);
        }

        /// <summary>
        /// Hides icon and count, and makes a click clear the craft selection. A cell blanked at
        /// step i and then refilled as cell num keeps this listener, so for cell 0 filled at i = 0
        /// a click runs ResetSelect and then CraftAction(0, 0).
        /// </summary>
        private void EmptyCell(GameObject _go)
        {
            _go.transform.GetChild(0).gameObject.SetActive(false);
            _go.transform.GetChild(1).gameObject.SetActive(false);
            _go.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                this.ResetSelect();
            });
        }

        private void ClearAll()
        {
            for (int i = 0; i < 28; i++)
            {
                GameObject cell = this.cellCraft.transform.GetChild(i).gameObject;
                cell.GetComponent<Button>().onClick.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Receives the one-based index passed by the backpack buttons and hands it to the
        /// inventory unchanged.
        /// </summary>
        private void SelectItem(int id)
        {
            this.inventrory.SelectItem(id);
        }

        private void ResetSelect()
        {
            this.craftPad.ResetSelect();
        }

        /// <summary>
        /// Forwards to the craftPad.SelectRecipe overload that takes an item type and an id.
        /// </summary>
        private void Action(ItemType item, int id)
        {
            this.craftPad.SelectRecipe(item, id);
        }

        public void CraftAction(int id, int _group)
        {
            this.craftPad.SelectRecipe(id, _group);
        }

        /// <summary>
        /// Clears the selected item, then fills cells in inventory order; cells past the inventory
        /// count are blanked. Each cell's outline is hidden, and HideCellOutline also resets the
        /// use button and hides the delete button.
        /// </summary>
        public void UpdateBackPack()
        {
            this.inventrory.selectedItem = ItemType.EMPTY;
            int num = 0;
            foreach (Image image in this.cells)
            {
                if (this.inventrory.inventoryCells.Count > num)
                {
                    ItemType itemType = this.inventrory.inventoryCells[num].itemType;
                    image.sprite = ItemManager.Instance.GetItemInfoByType(itemType).sprite;
                    image.enabled = true;
                    this.txtCells[num].enabled = true;
                    this.txtCells[num].text = this.inventrory.inventoryCells[num].count.ToString();
                    this.HideCellOutline(num);
                }
                else
                {
                    image.sprite = null;
                    image.enabled = false;
                    this.txtCells[num].enabled = false;
                    this.HideCellOutline(num);
                }
                num++;
            }
        }

        /// <summary>
        /// Each hit cancels the pending hide and starts a new 2 s one, so the bar stays up while
        /// hits keep coming. The name is written only when the bar is hidden, so a hit on a second
        /// item within 2 s shows its fill under the first item's name.
        /// </summary>
        public void DamageHealth(float fill, ItemType item)
        {
            base.CancelInvoke("HideHealth");
            this.hpItem.fillAmount = fill;
            if (!this.isShowing)
            {
                this.txtItem.text = ItemManager.Instance.GetItemInfoByType(item).name;
                this.hpBack.gameObject.SetActive(true);
            }
            this.isShowing = true;
            base.Invoke("HideHealth", 2f);
        }

        /// <summary>
        /// Same timing as the item overload, with the caption given directly.
        /// </summary>
        public void DamageHealth(float fill, string str)
        {
            base.CancelInvoke("HideHealth");
            this.hpItem.fillAmount = fill;
            if (!this.isShowing)
            {
                this.txtItem.text = str;
                this.hpBack.gameObject.SetActive(true);
            }
            this.isShowing = true;
            base.Invoke("HideHealth", 2f);
        }

        public void HideHealth()
        {
            this.hpBack.gameObject.SetActive(false);
            this.isShowing = false;
        }

        /// <summary>
        /// Sprite 0 of btnUseSprites is the active look; DisabledUse uses sprite 1.
        /// </summary>
        public void ActiveUse()
        {
            this.btnUse.sprite = this.btnUseSprites[0];
            this.btnDelete.SetActive(true);
        }

        private void DisabledUse()
        {
            this.btnUse.sprite = this.btnUseSprites[1];
            this.btnDelete.SetActive(false);
        }

        /// <summary>
        /// Child 2 of a backpack cell is its outline; showing it also shows the delete button.
        /// </summary>
        public void ShowCellOutline(int _id)
        {
            this.cellPad.GetChild(_id).GetChild(2).GetComponent<Image>().enabled = true;
            this.btnDelete.SetActive(true);
        }

        public void HideCellOutline(int _id)
        {
            this.cellPad.GetChild(_id).GetChild(2).GetComponent<Image>().enabled = false;
            this.DisabledUse();
        }

        public void ShowCellOutlineCraft(int _id)
        {
            this.cellCraft.GetChild(_id).GetChild(2).GetComponent<Image>().enabled = true;
        }

        public void HideCellOutlineCraft(int _id)
        {
            this.cellCraft.GetChild(_id).GetChild(2).GetComponent<Image>().enabled = false;
        }

        /// <summary>
        /// Only queues the message; Update starts showing it once a popup slot is free.
        /// </summary>
        public void MessageItem(ItemType item, int countMsg)
        {
            this.listMsg.Add(new Msg(countMsg, item));
        }

        /// <summary>
        /// Can start one popup per frame while isReady holds, so up to five start on consecutive
        /// frames before isReady turns false.
        /// </summary>
        private void Update()
        {
            if (this.listMsg.Count > 0 && this.isReady)
            {
                base.StartCoroutine(this.MsgCor(this.listMsg[0]));
            }
        }

        public void ShowBtnPickup()
        {
            this.btnPickup.SetActive(true);
        }

        public void HideBtnPickup()
        {
            this.btnPickup.SetActive(false);
        }

        /// <summary>
        /// Removes the message before any yield so the next Update does not start it again.
        /// Children 0 to 4 of msgPanel are slot positions and child 5 is the parent of live popups.
        /// </summary>
        private IEnumerator MsgCor(Msg msg)
        {
            this.listMsg.Remove(msg);
            GameObject msgGo = UnityEngine.Object.Instantiate<GameObject>(this.msgPrefab, this.msgPanel.transform.position, Quaternion.identity, this.msgPanel.transform.GetChild(5).transform);
            msgGo.transform.position = this.msgPanel.transform.GetChild(this.curMsg).transform.position;
            // The popup's slot is kept before curMsg moves on; reaching 5 blocks new popups until
            // one finishes.
            int slot = this.curMsg;
            this.curMsg++;
            if (this.curMsg >= 5)
            {
                this.isReady = false;
            }
            Vector3 pos = msgGo.transform.position;
            msgGo.transform.GetChild(1).GetComponent<Image>().sprite = ItemManager.Instance.GetItemInfoByType(msg.itemType).sprite;
            msgGo.transform.GetChild(0).GetComponent<Text>().text = msg.count.ToString();
            // Screen.width / 4 is integer division; on a 1080-pixel-wide screen the popup slides
            // 270 pixels right.
            iTween.MoveTo(msgGo, iTween.Hash(new object[]
            {
                "x",
                pos.x + Screen.width / 4,
                "time",
                0.6f,
                "easetype",
                iTween.EaseType.easeOutSine
            }));
            // Waits delay once per slot index, so slot 0 goes on at once and slot 2 waits 2.8 s
            // with delay at 1.4.
            for (int i = 1; i <= slot; i++)
            {
                yield return new WaitForSeconds(this.delay);
            }
            iTween.MoveTo(msgGo, iTween.Hash(new object[]
            {
                "x",
                pos.x,
                "time",
                0.6f,
                "delay",
                1f,
                "easetype",
                iTween.EaseType.easeOutSine
            }));
            // 1.7 s covers the 1 s tween delay plus its 0.6 s move before the slot is freed.
            yield return new WaitForSeconds(1.7f);
            this.curMsg--;
            this.UpMessages();
            UnityEngine.Object.Destroy(msgGo);
            // isReady comes back 0.5 s after the popup is removed, even if an earlier block came
            // from five slots being full.
            yield return new WaitForSeconds(0.5f);
            this.isReady = true;
        }

        /// <summary>
        /// Raises every popup in the container but child 0 by Screen.height / 12, an integer
        /// division: 160 pixels on a 1920-pixel-high screen.
        /// </summary>
        private void UpMessages()
        {
            Transform child = this.msgPanel.transform.GetChild(5);
            for (int i = 1; i < child.childCount; i++)
            {
                Vector3 position = child.GetChild(i).position;
                iTween.MoveTo(child.GetChild(i).gameObject, iTween.Hash(new object[]
                {
                    "y",
                    position.y + Screen.height / 12,
                    "time",
                    0.6f,
                    "easetype",
                    iTween.EaseType.easeOutSine
                }));
            }
        }

        /// <summary>
        /// Opening the backpack also cancels a build in progress.
        /// </summary>
        public void OpenBackpack()
        {
            this.UpdateBackPack();
            this.HideAll();
            this.backpack.enabled = true;
            if (GameManager.Instance.player.isBuilding)
            {
                GameManager.Instance.player.CancelBuild();
            }
        }

        /// <summary>
        /// The craft screen always opens on the tools tab with no recipe selected.
        /// </summary>
        public void OpenCraft()
        {
            this.HideAll();
            this.craft.enabled = true;
            this.InitTools();
            this.ResetSelect();
        }

        public void Lose()
        {
            this.HideAll();
            this.lose.enabled = true;
        }

        /// <summary>
        /// Does not call HideAll, so the reward panel shows over the current screen; id 0 later
        /// refills health and id 1 refills food.
        /// </summary>
        public void OpenRewardPanel(int x)
        {
            this.reward.enabled = true;
            this.rewardId = x;
        }

        /// <summary>
        /// The panel closes before the ad call; the reward is granted only when ADVRew returns
        /// true, and any id other than 0 or 1 grants nothing.
        /// </summary>
        public void RewardYes()
        {
            this.CloseRewardPanel();
            Debug.Log(this.rewardId);
            if (Ads.Instance.ADVRew())
            {
                if (this.rewardId == 0)
                {
                    GameManager.Instance.player.hp = GameManager.Instance.player.maxHp;
                    return;
                }
                if (this.rewardId == 1)
                {
                    GameManager.Instance.player.food = GameManager.Instance.player.maxFood;
                }
            }
        }

        public void RewardNo()
        {
            this.CloseRewardPanel();
        }

        public void CloseRewardPanel()
        {
            this.reward.enabled = false;
        }

        /// <summary>
        /// Saves before freezing time; timeScale stays 0 until Resume, Restart, BtnYes, BtnNo or
        /// GoMenu sets it to 1, as it carries over scene loads.
        /// </summary>
        public void Pause()
        {
            this.HideAll();
            this.pause.enabled = true;
            GameManager.Instance.Save();
            Time.timeScale = 0f;
        }

        public void OpenShop()
        {
            this.HideAll();
            this.shop.enabled = true;
        }

        public void Resume()
        {
            this.HideAll();
            this.game.enabled = true;
            Time.timeScale = 1f;
        }

        public void Restart()
        {
            this.HideAll();
            this.game.enabled = true;
            Time.timeScale = 1f;
            SceneManager.LoadScene("game");
        }

        /// <summary>
        /// Revives the player only when the ad call returns true; otherwise the screen stays as it
        /// is.
        /// </summary>
        public void BtnYes()
        {
            if (Ads.Instance.ADVRew())
            {
                this.HideAll();
                this.game.enabled = true;
                Time.timeScale = 1f;
                this.rewardDeath.SetActive(false);
                GameManager.Instance.player.RewardFoodLose();
            }
        }

        /// <summary>
        /// Declining reloads the game scene from the start.
        /// </summary>
        public void BtnNo()
        {
            this.HideAll();
            this.game.enabled = true;
            Time.timeScale = 1f;
            SceneManager.LoadScene("game");
        }

        public void GoMenu()
        {
            this.HideAll();
            this.game.enabled = true;
            Time.timeScale = 1f;
            SceneManager.LoadScene("menu");
        }

        /// <summary>
        /// The reward canvas is not touched here; it is closed only by CloseRewardPanel.
        /// </summary>
        private void HideAll()
        {
            this.game.enabled = false;
            this.backpack.enabled = false;
            this.pause.enabled = false;
            this.craft.enabled = false;
            this.lose.enabled = false;
            this.shop.enabled = false;
        }

        /// <summary>
        /// Values are Image fill amounts, which Unity clamps to 0 to 1; the stats array mirrors
        /// them, index 0 health, 1 food and 2 water.
        /// </summary>
        public void UpdateVitals(float hp, float food, float water)
        {
            this.UpdatePlayerHp(hp);
            this.UpdatePlayerFood(food);
            this.UpdatePlayerWater(water);
        }

        public void UpdatePlayerHp(float hp)
        {
            this.imageHp.fillAmount = hp;
            this.stats[0].fillAmount = this.imageHp.fillAmount;
        }

        public void UpdatePlayerFood(float food)
        {
            this.imageFood.fillAmount = food;
            this.stats[1].fillAmount = this.imageFood.fillAmount;
        }

        public void UpdatePlayerWater(float water)
        {
            this.imageWater.fillAmount = water;
            this.stats[2].fillAmount = this.imageWater.fillAmount;
        }

        /// <summary>
        /// The same value goes to the in-game and inventory XP labels.
        /// </summary>
        public void UpdatePlayerXP(int xp)
        {
            this.txtXP.text = xp.ToString();
            this.txtXPInv.text = xp.ToString();
        }

        /// <summary>
        /// Build mode equips the KIANKA item, hides the hook button and returns to the game screen
        /// through Resume.
        /// </summary>
        public void ShowBuild()
        {
            this.buildBtn.SetActive(true);
            this.btnHook.SetActive(false);
            GameManager.Instance.player.SetWeapon(ItemType.KIANKA);
            this.Resume();
        }

        /// <summary>
        /// Puts the earlier weapon back through the player and restores the hook button.
        /// </summary>
        public void HideBuild()
        {
            GameManager.Instance.player.SetOldWeapon();
            this.btnHook.SetActive(true);
            this.buildBtn.SetActive(false);
        }

        public Canvas backpack;
        public Canvas craft;
        public Canvas game;
        public Canvas pause;
        public Canvas lose;
        public Canvas shop;
        public Canvas reward;
        
        public Image imageHp;
        public Image imageFood;
        public Image imageWater;
        public Text txtXP;
        public Text txtXPInv;
        
        public GameObject btnDelete;
        public Image btnUse;
        public Sprite[] btnUseSprites;
        public GameObject msgPanel;
        public Image[] stats;
        public GameObject buildBtn;
        
        public RectTransform content;
        public RectTransform contentCraft;
        private Image[] cells;
        private Text[] txtCells;
        
        public Transform cellPad;
        public Transform cellCraft;
        
        public Inventory inventrory;
        public Image spriteItem;
        public GameObject msgPrefab;
        public Text countTxt;
        public GameObject btnPickup;
        public Image hpItem;
        private GameObject hpBack;
        public Image imgAction;
        public GameObject btnHook;
        private Text txtItem;
        public Craft craftPad;
        /// <summary>
        /// Backing field for Instance, assigned in Awake.
        /// </summary>
        private static UIManager instance;
        public GameObject cellPrefab;

        [Header("Max Cells")]
        public int maxCells;
        /// <summary>
        /// Pending pickup messages, consumed oldest first by Update.
        /// </summary>
        private List<Msg> listMsg = new List<Msg>();
        /// <summary>
        /// Cleared when all five popup slots are in use and set again 0.5 s after a popup finishes.
        /// </summary>
        private bool isReady = true;
        private bool isShowing;
        /// <summary>
        /// Index of the next free popup slot, 0 to 4.
        /// </summary>
        private int curMsg = 0;
        private int rewardId;
        /// <summary>
        /// Seconds added to a popup's time on screen for each slot it sits below slot 0.
        /// </summary>
        private float delay = 1.4f;
        public GameObject rewardDeath;
        public bool isShowed;
    }
}
