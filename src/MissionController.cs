/*
 * Shows the current mission text on a panel and advances through missions as SetMission reports
 * each one done. The panel animates by collapsing its x scale to zero, swapping the text while it
 * is flat, then expanding it again. Mission text comes from the mission list at index curMissinon,
 * in the US or RU field by Localization's langID. Mission index 5 counts as finished: the panel is
 * simply hidden. Start reads curMissinon one frame late, so a value assigned during the first
 * frame is the one used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ocean
{
    [Serializable]
    public class Mission
    {
        public string descriptionUS;

        public string descriptionRU;
    }

    public class MissionController : MonoBehaviour
    {
        /// <summary>
        /// Runs as a coroutine; the yield delays the check by one frame, after which index 5 hides
        /// the panel and any other index animates its text in.
        /// </summary>
        private IEnumerator Start()
        {
            this.txtMission = this.misPanel.GetComponentInChildren<Text>();
            yield return null;
            if (this.curMissinon == 5)
            {
                this.misPanel.SetActive(false);
            }
            else
            {
                this.ClosePanel();
            }
        }

        /// <summary>
        /// Advances only when id equals the current index, so out-of-order or repeated reports are
        /// ignored. Example: at 2, SetMission(2) moves to 3 and shows mission 3; a second
        /// SetMission(2) does nothing.
        /// </summary>
        public void SetMission(int id)
        {
            if (this.curMissinon == id)
            {
                this.curMissinon++;
                // At 5 there is no next mission to slide in; the panel only hides.
                if (this.curMissinon < 5)
                {
                    this.ClosePanel();
                }
            }
            if (this.curMissinon == 5)
            {
                this.misPanel.SetActive(false);
            }
        }

        private void ClosePanel()
        {
            base.StartCoroutine(this.ClosePanelCor());
        }

        /// <summary>
        /// The text swap happens after the 0.75 s collapse, while the panel is zero-wide, so the
        /// change is not seen; the list therefore needs an entry for every index from 0 to 4 that
        /// is shown.
        /// </summary>
        private IEnumerator ClosePanelCor()
        {
            iTween.ScaleTo(this.misPanel, new Vector3(0f, this.misPanel.transform.localScale.y, this.misPanel.transform.localScale.z), 0.75f);
            yield return new WaitForSeconds(0.75f);
            // langID 0 picks the US text; every other value falls back to RU.
            if (Localization.Instance.langID == 0)
            {
                this.txtMission.text = this.mission[this.curMissinon].descriptionUS;
            }
            else
            {
                this.txtMission.text = this.mission[this.curMissinon].descriptionRU;
            }
            iTween.ScaleTo(this.misPanel, iTween.Hash(new object[]
            {
                "x",
                1f,
                "time",
                0.7f,
                "easetype",
                iTween.EaseType.easeOutSine
            }));
        }

        public List<Mission> mission;
        public GameObject misPanel;
        private Text txtMission;
        public int curMissinon;
    }
}
