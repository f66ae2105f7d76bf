/*
 * Holds the IWeapon components of the weaponsPrefab objects in the same order and switches which
 * one is active. SetWeapon hides the current weapon, shows the weapon at the given index and
 * records that index in oldId.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ocean
{
    public class WeaponController : MonoBehaviour
    {
        private void Awake()
        {
            this.weapons = new List<IWeapon>();
            foreach (GameObject prefab in this.weaponsPrefab)
            {
                // Index k in weapons matches entry k in weaponsPrefab; an object with no IWeapon
                // adds null.
                this.weapons.Add(prefab.GetComponent<IWeapon>());
            }
        }

        public void SetWeapon(int id)
        {
            // On the first call weapon 0 counts as current, so it is hidden before the chosen one
            // is shown.
            if (this.curweapon == null)
            {
                this.curweapon = this.weapons[0];
            }
            this.curweapon.SetActive(false);
            this.oldId = id;
            // id must be a valid index into weapons.
            this.curweapon = this.weapons[id];
            this.curweapon.SetActive(true);
        }

        public List<IWeapon> weapons;
        public GameObject[] weaponsPrefab;
        public IWeapon curweapon;
        public int oldId;
    }
}
