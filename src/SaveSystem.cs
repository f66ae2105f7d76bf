/*
 * Writes the game state into PlayerPrefs under keys that end with the slot number, and reads it
 * back. Save pulls the player's stats and position, the placed builds, the inventory cells and the
 * current mission. Load pushes those values back into the player, creates the build prefabs under
 * the raft and refills the inventory. The build lists start null, so Init must run before
 * AddBuild, Save or Load. Load appends the builds it reads to the same lists, so a later Save
 * writes them again together with new ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ocean
{
    public class SaveSystem : MonoBehaviour
    {
        /// <summary>
        /// objType, objPos and objRot are parallel lists that share one index per placed object, so
        /// an entry must be added to all three together or Save will read mismatched or missing
        /// items.
        /// </summary>
        List<ItemType> objType; //Тип всех объектов, расставленных игроком
        List<Vector3> objPos; //Позиция всех объектов, расставленных игроком
        List<Vector3> objRot; //Поворот всех объектов, расставленных игроком

        /// <summary>
        /// Kept only as a copy of the list count at save time, or of the stored count at load time.
        /// </summary>
        int countBuilds; //Сколько обектов расставил игрок

        float hp; //Здоровье
        float food; //Сытость
        int xp; //Опыт игрока

        /// <summary>
        /// Инициализация списков
        /// </summary>
        public void Init()
        {
            // Replacing the lists drops any builds recorded before, so a second call forgets
            // earlier placements.
            objType = new List<ItemType>();
            objPos = new List<Vector3>();
            objRot = new List<Vector3>();
        }

        /// <summary>
        /// Сохранениие данных
        /// </summary>
        public void Save(int slot)
        {
            #region save date

            var today = DateTime.Today; //Получаем дату сохранения
            // Each key is the name followed by the slot, so slot 2 writes "date2". The date is
            // stored as text in a year-month-day form with two-digit parts.
            PlayerPrefs.SetString("date" + slot , today.ToString("yy-MM-dd")); //Сохроняем дату под данным слотом

            #endregion

            #region save player stats

            hp = GameManager.Instance.player.hp; //получаем здоровье
            food = GameManager.Instance.player.food; //получаем сытость
            xp = GameManager.Instance.player.xp; //опыт

            //сохраняем данные
            PlayerPrefs.SetFloat("hp" + slot, hp);
            PlayerPrefs.SetFloat("food" + slot, food);
            PlayerPrefs.SetInt("xp" + slot, xp);

            //Получаем позицию игрока
            Vector3 playerPos = GameManager.Instance.player.transform.position;

            //Сохроняем позицию игрока
            PlayerPrefs.SetFloat("playerPosX" + slot, playerPos.x);
            PlayerPrefs.SetFloat("playerPosY" + slot, playerPos.y);
            PlayerPrefs.SetFloat("playerPosZ" + slot, playerPos.z);

            #endregion

            #region save builds

            float x = 0, y = 0, z = 0;

            // Stored so that Load knows how many indexed build keys to read.
            countBuilds = objType.Count; //получаем количество расставленных объектов
            PlayerPrefs.SetInt("countBuilds" + slot, countBuilds); //сохроняем количество


            //В цикле сохраняем данные о всех построенных объектах
            for (int i = 0; i < objType.Count; i++)
            {
                // Per-object keys append the index after the slot, so slot 2, object 3 gives
                // "objPosX23". The enum is stored as its integer value.
                int type = (int)objType[i];
                PlayerPrefs.SetInt("objType" + slot + i, type);
                x = objPos[i].x;
                y = objPos[i].y;
                z = objPos[i].z;
                PlayerPrefs.SetFloat("objPosX" + slot + i, x);
                PlayerPrefs.SetFloat("objPosY" + slot + i, y);
                PlayerPrefs.SetFloat("objPosZ" + slot + i, z);
                x = objRot[i].x;
                y = objRot[i].y;
                z = objRot[i].z;
                PlayerPrefs.SetFloat("objRotX" + slot + i, x);
                PlayerPrefs.SetFloat("objRotY" + slot + i, y);
                PlayerPrefs.SetFloat("objRotZ" + slot + i, z);
            }

            #endregion


            #region save inventory

            int count = 0; //Номер ячейки

            // The stored cell count bounds the loop in Load that reads the cells back.
            PlayerPrefs.SetInt("countCells" + slot, GameManager.Instance.inventory.inventoryCells.Count); //Количество ячеек инвентаря

            //В цикле пробегаемся по всем ячейкам и сохроняем количествои и тип предметов
            foreach (InventoryCell cell in GameManager.Instance.inventory.inventoryCells
            )
            {
                // Each cell's count and type are keyed by its position in the cell list, counted
                // from 0.
                PlayerPrefs.SetInt("countItem" + slot + count, cell.count);
                int type = (int)cell.itemType;
                PlayerPrefs.SetInt("typeItem" + slot + count, type);
                count++;
            }

            #endregion

            #region save missions

            PlayerPrefs.SetInt("mis" + slot, GameManager.Instance.missions.curMissinon); //Сохраняем номер текущего задания

            #endregion
        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        public void Load(int slot)
        {
            #region load player

            // When a slot was never saved, hp, food and xp each fall back to 1.
            hp = PlayerPrefs.GetFloat("hp" + slot, 1f);
            food = PlayerPrefs.GetFloat("food" + slot, 1f);
            xp = PlayerPrefs.GetInt("xp" + slot, 1);

            GameManager.Instance.player.hp = hp; //Заменяем стандартное
            GameManager.Instance.player.food = food;
            GameManager.Instance.player.xp = xp;

            // The fallback values give a fixed start position for a slot with no saved position.
            Vector3 pos = new Vector3(PlayerPrefs.GetFloat("playerPosX" + slot, 0.17f),
                PlayerPrefs.GetFloat("playerPosY" + slot, 1.37f),
                PlayerPrefs.GetFloat("playerPosZ" + slot, -1.4f));

            GameManager.Instance.player.transform.position = pos;

            #endregion

            #region load builds

            float x = 0;
            float y = 0;
            float z = 0;

            // With no stored count, GetInt returns 0 and no builds are created.
            countBuilds = PlayerPrefs.GetInt("countBuilds" + slot); //получаем количество построенных объектов

            //В цикле получаю данные о позиции,положении объекта и его типе, создаю эти объекты
            for (int i = 0; i < countBuilds; i++)
            {
                // Each entry is appended to the lists, so objType[i] lines up with this loop's i
                // only when the lists were empty before Load.
                ItemType type = (ItemType)PlayerPrefs.GetInt("objType" + slot + i);
                objType.Add(type);
                x = PlayerPrefs.GetFloat("objPosX" + slot + i);
                y = PlayerPrefs.GetFloat("objPosY" + slot + i);
                z = PlayerPrefs.GetFloat("objPosZ" + slot + i);
                objPos.Add(new Vector3(x, y, z));
                x = PlayerPrefs.GetFloat("objRotX" + slot + i);
                y = PlayerPrefs.GetFloat("objRotY" + slot + i);
                z = PlayerPrefs.GetFloat("objRotZ" + slot + i);
                objRot.Add(new Vector3(x, y, z));

                // The rotation was stored as Euler angles (see AddBuild), so it is turned back
                // into a quaternion here.
                Quaternion rot = Quaternion.Euler(objRot[i]);

                // The prefab comes from the item info for the saved type, and the object is
                // parented to the raft.
                GameObject newObject = Instantiate(ItemManager.Instance.GetItemInfoByType(objType[i]).prefab,
                    objPos[i], rot, GameManager.Instance.raft);
                // Setting localPosition after parenting makes the saved vector act as an offset
                // from the raft, replacing the world position that Instantiate used.
                newObject.transform.localPosition = objPos[i];

                // Each loaded build is also passed to AddCraft.
                GameManager.Instance.AddCraft(objType[i]); //добавляем крафт
            }

            #endregion

            #region load inventory

            int count = 0;
            ItemType itemType = ItemType.EMPTY;

            int countCells = PlayerPrefs.GetInt("countCells" + slot, 0);
            for (int i = 0; i < countCells; i++)
            {
                count = PlayerPrefs.GetInt("countItem" + slot + i);
                itemType = (ItemType)PlayerPrefs.GetInt("typeItem" + slot + i);
                // Every stored cell is passed to AddItem with its saved type and count.
                GameManager.Instance.inventory.AddItem(itemType, count);
            }

            #endregion

            #region load missions

            //Получаем номер текущего задания
            GameManager.Instance.missions.curMissinon = PlayerPrefs.GetInt("mis" + slot, 0);

            #endregion
        }

        /// <summary>
        /// Добавление нового построенного объекта  в списки
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="rot"></param>
        public void AddBuild(Vector3 pos, Quaternion rot, ItemType type)
        {
            objType.Add(type);
            objPos.Add(pos);
            // Only the Euler angles are kept, because Save writes the rotation as three floats.
            objRot.Add(rot.eulerAngles);
        }
    }
}
