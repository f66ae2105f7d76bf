/*
 * Plays the shared UI click sound through Localization each time the Button on this same
 * GameObject is clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Ocean
{
    public class SFX : MonoBehaviour
    {
        private void Start()
        {
            this.btn = base.GetComponent<Button>();
            this.btn.onClick.AddListener(SoundPlay);
        }

        private void SoundPlay()
        {
	    Localization.Instance.SoundFX();
        }

        private Button btn;
    }
}
