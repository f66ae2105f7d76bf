/*
 * A hitscan weapon that spends one bullet per shot, fires a ray from pointFire toward a jittered
 * target and damages an Item or Shark it hits. The target must be set through SetTarget before
 * Fire, since the ray aims from pointFire at that stored point. A shot blocks further shots for
 * delayFire seconds, and its sound, impact or whoosh, plays half a second later. The attack
 * animation is driven on the player's Animator, fetched in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Ocean
{
    public class Weapon : MonoBehaviour, IWeapon
    {
        /// <summary>
        /// Adds to the count rather than replacing it; a negative num removes bullets.
        /// </summary>
        public void SetBullets(int num)
        {
            this.bullets += num;
        }

        public int GetBullets()
        {
            return this.bullets;
        }

        public void SetActive(bool active)
        {
            this.mesh.SetActive(active);
        }

        /// <summary>
        /// The bullet is spent only if the shot starts; with none left or during the cooldown the
        /// call does nothing.
        /// </summary>
        public void Fire()
        {
            if (this.isReadyFire && this.bullets > 0)
            {
                // StartCoroutine runs FireCor up to its first yield at once, so isReadyFire is
                // already false when Fire returns.
                base.StartCoroutine(this.FireCor());
                this.bullets--;
            }
        }

        private IEnumerator FireCor()
        {
            this.anim.SetTrigger("Attack");
            this.isReadyFire = false;
            RaycastHit raycastHit;
            // The direction is target minus the muzzle position; layer 2048 is the mask for layer
            // 11 only, and hits beyond distance count as a miss.
            if (Physics.Raycast(this.pointFire.position, this.target - this.pointFire.position, out raycastHit, this.distance, this.layer))
            {
                if (raycastHit.collider.tag == "Item")
                {
                    Item item = raycastHit.collider.GetComponentInParent<Item>();
                    // The impact sound plays whether or not the item takes damage.
                    if (item.canDamage)
                    {
                        item.Damage(this.force);
                    }
                    this.SfxFire(GameManager.Instance.player.impact);
                }
                else if (raycastHit.collider.tag == "Shark")
                {
                    Shark shark = raycastHit.collider.GetComponent<Shark>();
                    shark.TakeDamage(this.force);
                    this.SfxFire(GameManager.Instance.player.impact);
                }
                else
                {
                    this.SfxFire(GameManager.Instance.player.whoosh);
                }
            }
            else
            {
                this.SfxFire(GameManager.Instance.player.whoosh);
            }
            // Shots stay blocked for delayFire seconds after the ray is cast.
            yield return new WaitForSeconds(this.delayFire);
            this.isReadyFire = true;
        }

        public void SetTarget(Vector3 tar)
        {
            // Adds a random offset up to distortion units in any direction; with distortion 0 the
            // aim is exact.
            this.target = tar + UnityEngine.Random.insideUnitSphere * this.distortion;
        }

        private void SfxFire(AudioClip clip)
        {
            base.StartCoroutine(this.SfxFireCor(clip));
        }

        /// <summary>
        /// The sound waits 0.5 s after the ray, whatever was hit.
        /// </summary>
        private IEnumerator SfxFireCor(AudioClip clip)
        {
            yield return new WaitForSeconds(0.5f);
            this.fireSource.PlayOneShot(clip);
        }

        private void Start()
        {
            this.anim = GameManager.Instance.player.anim;
        }

        public GameObject mesh;
        public Transform pointFire;
        public AudioSource fireSource;
        public Vector3 target;
        public float delayFire;
        public float force;
        public float distance;
        public int bullets;
        public GameObject trailPrefab;
        public float distortion;
        public GameObject effectFire;
        private Animator anim;
        public float timeEffect = 0.15f;
        private int layer = 2048;
        private bool isReadyFire = true;
    }
}
