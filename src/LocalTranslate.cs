/*
 * Replaces a UI Text with its translation, using the text it held at start as the lookup key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Ocean { 
public class LocalTranslate : MonoBehaviour
{
    Text text;
    string str;

    IEnumerator  Start()
    {
            yield return null;
        text = GetComponent<Text>();
        str = text.text;
        Translate();
    }

        /// <summary>
        /// The original key stays in str, so this can run again after the language changes.
        /// </summary>
        public void Translate()
        {

            text.text = Localization.Instance.Translate(str);
        }



}
}
