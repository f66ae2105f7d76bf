/*
 * Copies word pairs set in the inspector into the Localization dictionary, keyed by the English
 * text, with an English-then-Russian array as the value.
 */
using UnityEngine;

namespace Ocean
{
    public class TableDictionary:MonoBehaviour
    {
        public Words[] words;
        public void AddWords()
        {
            for (int i = 0; i < words.Length;i++)
            {
                Localization.Instance.dictionary.Add(words[i].english, new string[] {words[i].english, words[i].russian });
            }
        }
        
    }
    [System.Serializable]
    public class Words
    {
        public string english;
        public string russian;
    }
}
