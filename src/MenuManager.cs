/*
 * Runs the main menu. It shows one raft for each save slot not marked as deleted, starts a new or
 * saved game by writing PlayerPrefs keys and loading the "game" scene in the background, switches
 * the interface between two languages, and asks for confirmation before a slot is deleted. Start
 * reads the slot count, builds the raft objects, initialises the camera's MenuPoint, and then
 * moves the camera to the last point that holds a raft. curNum keeps the slot picked in DeleteSlot
 * until DeleteWindow confirms it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CnControls;
using UnityEngine.SceneManagement;
using System.Collections;

namespace Ocean
{
    public class MenuManager : MonoBehaviour
    {
        public Canvas menu;
        public Canvas load;
        public Canvas lang;
        public GameObject confirmWindow;
        public GameObject btnResume;
        public Transform pad;
        public Image progressBar;

        /// <summary>
        /// Count of slots ever created. Internal slot numbers run from 0 to maxSlot-1, but the
        /// "slot" and "date" keys are 1-based.
        /// </summary>
        int maxSlot;
        public Transform[] pointsRaft;
        public GameObject raft;
        public Transform cam;
        MenuPoint point;

        public Sprite[] flags;
        public Image imgFlag;
        public Image flag;
        LocalTranslate[] transl;
        public GameObject panelLang;

        public SystemLanguage language;
        int idLang;

        bool isStarted;
        int curNum;

        void Awake()
        {
            Application.targetFrameRate = 300;
        }


        void Start()
        {
            maxSlot = PlayerPrefs.GetInt("maxSlot", 0);
            point = cam.GetComponent<MenuPoint>();

           

            UpdUI();
            point.Init();

            // Walks backwards so the camera starts at the highest-index point that holds a raft,
            // which is the last slot shown.
            for (int i = pointsRaft.Length - 1; i >= 0; i--)
            {
                if (pointsRaft[i].childCount > 0)
                {
                    cam.position = pointsRaft[i].position;

                    break;
                }
            }

            Init();
        }

        

        /* language */
        void Init()
        {
            transl = FindObjectsOfType<LocalTranslate>();
            language = Application.systemLanguage;

            switch (language)
            {
                case SystemLanguage.Russian:
                    idLang = 1;
                    break;
                case SystemLanguage.English:
                    idLang = 0;
                    break;
                // Any language other than Russian falls back to index 0, English.
                default:
                    idLang = 0;
                    break;
            }

            UpdFlag();
        }

        public void OpenPanelLang()
        {
            lang.enabled = true;
            panelLang.SetActive(true);
        }
        public void ClosePanelLang()
        {
            lang.enabled = false;
            panelLang.SetActive(false);
        }
        public void NextLang()
        {
            idLang++;
            // The index wraps across the two languages, so the flags array needs at least two
            // sprites.
            if (idLang > 1)
            {
                idLang = 0;
            }
            UpdFlag();
            // transl is collected once in Init, so LocalTranslate objects created after that are
            // not refreshed here.
            foreach (LocalTranslate i in transl)
            {
                i.Translate();
            }
        }
        public void PrevLang()
        {
            idLang--;
            if (idLang < 0)
            {
                idLang = 1;
            }
            UpdFlag();

            foreach (LocalTranslate i in transl)
            {
                i.Translate();
            }
        }
        void UpdFlag()
        {
            imgFlag.sprite = flags[idLang];
            // UpdFlag runs before the Translate calls, so each one reads the new langID.
            Localization.Instance.langID = idLang;
            flag.sprite = flags[idLang];
        }

        /* save data */

        void UpdUI()
        {
            // Clears the current rafts before rebuilding from PlayerPrefs.
            for (int i = 0; i < pointsRaft.Length; i++)
            {
                if (pointsRaft[i].childCount > 0)
                {
                    Destroy(pointsRaft[i].GetChild(0).gameObject);
                }
            }

            // id counts only the slots shown, so rafts fill consecutive points. For example, with
            // maxSlot 3 and slot 1 deleted, slot 0 goes to point 0 and slot 2 to point 1.
            int id = 0;
            for (int i = 0; i < maxSlot; i++)
            {
                if (PlayerPrefs.GetInt("slotDelete" + i, 0) == 0)
                {
                    GameObject newRaft = Instantiate(raft, pointsRaft[id].transform.position, Quaternion.identity, pointsRaft[id].transform);

                    // The date key is 1-based: slot 0 reads "date1".
                    string date = PlayerPrefs.GetString("date" + (i + 1), "2018");
                    Transform slot = newRaft.transform.GetChild(0).GetChild(0);
                    slot.GetChild(2).GetComponent<Text>().text = date;

                    // The loop variable i is shared by all iterations, so each lambda captures its
                    // own copy of the slot index.
                    int slotId = i;
                    slot.GetComponent<Button>().onClick.AddListener(() => StartGame(slotId));

                    slot.GetChild(0).GetComponent<Button>().onClick.AddListener(() => DeleteSlot(slotId));

                    id++;
                }
            }
        }

        public void DeletePrefs()
        {
            // DeleteAll also clears the maxSlot count and every slotDelete flag, so every slot
            // disappears.
            PlayerPrefs.DeleteAll();
            maxSlot = 0;
            UpdUI();
        }

        public void StartGame(int slot)
        {
            if (isStarted == false)
            {
                PlayerPrefs.SetInt("load", 1);
                // The 1-based slot number and load = 1 tell the game scene to load this save.
                PlayerPrefs.SetInt("slot", slot + 1);
                StartCoroutine(LoadGame());
            }
        }
        public void NewGame()
        {
            if (isStarted == false)
            {
                // The new slot takes the next number. The count is saved before loading, so the
                // slot shows up in the menu on the next visit.
                maxSlot++;
                PlayerPrefs.SetInt("maxSlot", maxSlot);
                PlayerPrefs.SetInt("load", 0);
                PlayerPrefs.SetInt("slot", maxSlot);
                StartCoroutine(LoadGame());
            }
        }

        IEnumerator LoadGame()
        {
            // isStarted is never reset, because the menu scene is replaced; it blocks a second
            // load request.
            isStarted = true;
            menu.enabled = false;
            load.enabled = true;

            AsyncOperation async = SceneManager.LoadSceneAsync("game");

            while (!async.isDone)
            {
                progressBar.fillAmount = async.progress;
                yield return null;
            }
        }

        /* delete slot */

        void DeleteSlot(int num)
        {
            curNum = num;
            // The lang canvas is also enabled for the confirmation window.
            lang.enabled = true;
            confirmWindow.SetActive(true);
        }

        public void CloseWindow()
        {
            confirmWindow.SetActive(false);
            lang.enabled = false;
        }

        public void DeleteWindow()
        {
            confirmWindow.SetActive(false);
            lang.enabled = false;
            // The slot is only flagged, and maxSlot stays the same, so the numbers of the other
            // slots do not change.
            PlayerPrefs.SetInt("slotDelete"+curNum, 1);
            UpdUI();
        }
    }
}
