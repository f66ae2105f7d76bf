/*
 * Contract for a player weapon: ammo count, visibility, firing and aim point.
 */
using UnityEngine;

namespace Ocean
{
    public interface IWeapon
    {
        void SetBullets(int num);

        int GetBullets();

        void SetActive(bool active);

        void Fire();

        void SetTarget(Vector3 tar);
    }
}
