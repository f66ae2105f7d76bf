// The scenes "menu" and "game", built in code with the objects, components and Inspector values that
// the scripts expect. Art and sound are blank named placeholders; prefabs wait under an inactive root.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Ocean.Example
{
    public static partial class Scenes
    {
        /// <summary>English and Russian of every label that LocalTranslate carries.</summary>
        static readonly string[] words =
        {
            "New game", "Новая игра",
            "Delete all saves", "Удалить все сохранения",
            "Language", "Язык",
            "Loading", "Загрузка",
            "Delete this save?", "Удалить это сохранение?",
            "Yes", "Да",
            "No", "Нет",
            "Continue", "Продолжить",
            "Delete", "Удалить",
            "Close", "Закрыть",
            "Backpack", "Рюкзак",
            "Craft", "Крафт",
            "Pause", "Пауза",
            "Shop", "Магазин",
            "Attack", "Атака",
            "Hook", "Крюк",
            "Pick up", "Подобрать",
            "Build", "Построить",
            "Health", "Здоровье",
            "Food", "Еда",
            "Use", "Использовать",
            "Tools", "Инструменты",
            "Builds", "Постройки",
            "Items", "Предметы",
            "Resume", "Продолжить игру",
            "Restart", "Заново",
            "Menu", "Меню",
            "You died", "Вы погибли",
            "Revive for an ad?", "Ожить за рекламу?",
            "Watch an ad for a reward?", "Посмотреть рекламу за награду?",
            "Coming soon", "Скоро",
        };

        /// <summary>
        /// With a null parent the object is a root, so the local position is also its world
        /// position.
        /// </summary>
        static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        /// <summary>
        /// Host.Show prints a disabled Canvas as nothing, along with everything under it.
        /// </summary>
        static Canvas NewCanvas(string name, bool enabled)
        {
            Canvas canvas = Obj(name, null).AddComponent<Canvas>();
            canvas.enabled = enabled;
            return canvas;
        }

        /// <summary>
        /// translate puts LocalTranslate beside the Text. Empty labels and number labels such as
        /// "0" are built without it.
        /// </summary>
        static Text Label(string name, Transform parent, string text, bool translate = false)
        {
            GameObject go = Obj(name, parent);
            Text t = go.AddComponent<Text>();
            t.text = text;
            if (translate) go.AddComponent<LocalTranslate>();
            return t;
        }

        /// <summary>
        /// A null name leaves the Image without a sprite. Any other name makes a new Sprite, so two
        /// calls with one name get separate Sprite objects.
        /// </summary>
        static Image Img(string name, Transform parent, string sprite, float x = 0, float y = 0)
        {
            Image image = Obj(name, parent, x, y).AddComponent<Image>();
            image.sprite = sprite == null ? null : new Sprite(sprite);
            return image;
        }

        /// <summary>A button with the click sound and a translated label, wired as the Inspector would.</summary>
        static Button Btn(string name, Transform parent, string label, UnityAction action)
        {
            // A null action leaves onClick empty and a null label adds no child, so the caller's
            // next child becomes child 0, as in Menu's slot and Game's cell.
            GameObject go = Obj(name, parent);
            Button b = go.AddComponent<Button>();
            go.AddComponent<SFX>();
            if (action != null) b.onClick.AddListener(action);
            if (label != null) Label("Label", go.transform, label, true);
            return b;
        }

        public static void Menu()
        {
            GameObject loc = Obj("Localization", null);
            TableDictionary dict = loc.AddComponent<TableDictionary>();
            // words holds English, Russian pairs, so entry i takes words[2 * i] and words[2 * i +
            // 1]. An odd-length table would drop its last string.
            dict.words = new Words[words.Length / 2];
            for (int i = 0; i < dict.words.Length; i++)
                dict.words[i] = new Words { english = words[2 * i], russian = words[2 * i + 1] };
            loc.AddComponent<Localization>().dict = dict;
            loc.AddComponent<AudioSource>().clip = new AudioClip("click");

            Transform prefabs = Obj("Prefabs", null).transform;
            prefabs.gameObject.SetActive(false);
            GameObject raft = Obj("Raft", prefabs);
            // The slot template is a bare button with three children in order: a Delete button, a
            // translated Continue label and an empty Date label.
            Transform slot = Btn("Slot", Obj("Canvas", raft.transform).transform, null, null).transform;
            Btn("Delete", slot, "Delete", null);
            Label("Label", slot, "Continue", true);
            Label("Date", slot, "");

            MenuManager mm = Obj("MenuManager", null).AddComponent<MenuManager>();
            mm.raft = raft;
            mm.flags = new[] { new Sprite("flag_en"), new Sprite("flag_ru") };
            Transform points = Obj("Points", null).transform;
            mm.pointsRaft = new Transform[8];
            // Sets x from 56 down to 0 in steps of 8. MenuPoint on Cam receives the same array as
            // MenuManager.
            for (int i = 0; i < 8; i++) mm.pointsRaft[i] = Obj("Point (" + i + ")", points, 56 - 8 * i).transform;
            mm.cam = Obj("Cam", null).transform;
            mm.cam.gameObject.AddComponent<MenuPoint>().points = mm.pointsRaft;
            MainMenuCamera camera = Obj("Main Camera", null).AddComponent<MainMenuCamera>();
            camera.pos = mm.cam;
            camera.distance = 10;

            mm.menu = NewCanvas("Menu", true);
            Btn("NewGame", mm.menu.transform, "New game", mm.NewGame);
            Btn("DeleteAll", mm.menu.transform, "Delete all saves", mm.DeletePrefs);
            Btn("Language", mm.menu.transform, "Language", mm.OpenPanelLang);
            mm.imgFlag = Img("Flag", mm.menu.transform, null);

            mm.load = NewCanvas("Load", false);
            Label("Label", mm.load.transform, "Loading", true);
            mm.progressBar = Img("ProgressBar", mm.load.transform, "bar");
            // The bar starts empty, which Host.Show prints as "fill 0.00".
            mm.progressBar.fillAmount = 0;

            mm.lang = NewCanvas("Lang", false);
            // The confirm window hangs under the Lang canvas, so it is visible only while that
            // canvas is enabled.
            mm.confirmWindow = Obj("Confirm", mm.lang.transform);
            Label("Label", mm.confirmWindow.transform, "Delete this save?", true);
            Btn("Yes", mm.confirmWindow.transform, "Yes", mm.DeleteWindow);
            Btn("No", mm.confirmWindow.transform, "No", mm.CloseWindow);
            mm.confirmWindow.SetActive(false);
            // The language panel holds no text: LocalTranslate under an inactive object is not found.
            mm.panelLang = Obj("LangPanel", mm.lang.transform);
            mm.flag = Img("Flag", mm.panelLang.transform, null);
            Btn("Next", mm.panelLang.transform, null, mm.NextLang);
            Btn("Previous", mm.panelLang.transform, null, mm.PrevLang);
            Btn("Close", mm.panelLang.transform, null, mm.ClosePanelLang);
            // The confirm window and this panel end inactive, so Host.Click finds none of their
            // buttons until something activates them.
            mm.panelLang.SetActive(false);
        }
    }
}
