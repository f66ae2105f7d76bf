/*
 * Keeps one localization object that persists across scene loads and translates keys by language
 * index. A second copy destroys itself, so dict.AddWords() runs only for the first copy.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Ocean { 
public class Localization : MonoBehaviour
{
    static Localization instance;
    AudioSource source;

    public int langID;

    public TableDictionary dict;

    public static Localization Instance
    {
        get { return instance; }
    }


    public Dictionary<string, string[]> dictionary = new Dictionary<string, string[]>();

    

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);

        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            dict.AddWords();
        }
    }

    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Looks up the key's array and picks the entry at langID, so langID 1 returns the second
    /// string. A missing key throws KeyNotFoundException.
    /// </summary>
    public string Translate(string key)
    {
        return dictionary[key][langID];     
    }
    public void SoundFX()
    {
        source.Play();
    }



}
}
