/*
 * Drives one shark through three behaviours, picked on each physics step: chasing the player while
 * the player is in water, raiding the raft part that SharkManager picks, and otherwise patrolling
 * SharkManager's shared waypoint ring. Update runs the raid timer and the chase flag, while
 * FixedUpdate moves the rigidbody, steers through LookTarget and syncs the swim animation. Bites
 * run as coroutines gated by isReady, and lethal damage credits one meat and asks the manager for
 * a replacement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Ocean
{
    public class Shark : MonoBehaviour
    {
        private Rigidbody rb;
        private Player player;
        private bool isAlive;
        private bool isChase;
        public float speed;
        private bool isReady;
        public float force;
        public GameObject diePrefab;
        private float hp;
        public float maxHp;

        private Transform actualPoint;
        private int numPoint;
        private bool isRight;
        public Transform pointCheck;
        private bool raftAttack;
        private Transform raft;
        public Animator anim;
        private Vector3 oldPos;

        private bool isRaft;
        private bool isReadyPoint = true;
        private bool isAttack;
        private float timerTurn;

        private float speedRot = 60;
        private float delay = 1;
        /// <summary>
        /// Starts at -60 and counts up in seconds, so the first raid triggers once it passes 60,
        /// about 120 s after spawn; each raid resets it to -60.
        /// </summary>
        private float timerAttack = -60;

        private void Start()
        {
            oldPos = transform.position;
            // A coin flip picks whether obstacle dodging turns clockwise or counterclockwise,
            // because the sign of speedRot sets the yaw direction in LookTarget.
            if (Random.Range(0, 2) == 1)
            {
                speedRot *= -1;
            }
            hp = maxHp;
            isReady = true;
            isAlive = true;
            rb = GetComponent<Rigidbody>();
            player = GameManager.Instance.player;
            numPoint = Random.Range(0, SharkManager.Instance.points.Length - 1);
            actualPoint = SharkManager.Instance.points[numPoint];
            if (Random.Range(0, 2) == 1)
            {
                isRight = true;
            }
        }

        private void Update()
        {
            if (isAlive)
            {
                timerAttack += Time.deltaTime;
                if (timerAttack > 60)
                {
                    GetRaft();
                    raftAttack = true;
                    timerAttack = -60;
                }
                // The water check runs only every tenth frame, so a chase can start or stop up to
                // nine frames late.
                if (Time.frameCount % 10 == 0)
                {
                    if (player.isWater)
                    {
                        isChase = true;
                    }
                    else
                    {
                        isChase = false;
                    }
                }
            }
        }

        private void FixedUpdate()
        {
            // Chasing takes precedence over a raid; because raftAttack stays set, an unfinished
            // raid resumes once the player leaves the water.
            if (isChase)
            {
                Chase();
            }
            else if (!raftAttack)
            {
                Move();
            }
            else
            {
                MoveToRaft();
            }
            CheckAnim();
        }



        public void TakeDamage(float damage)
        {
            hp -= damage;
            UIManager.Instance.DamageHealth(GetHealthPercent(),"Shark");
            if (hp <= 0)
            {
                UIManager.Instance.HideHealth();
                Die();
            }
        }

        private float GetHealthPercent()
        {
            return hp / maxHp;
        }

        private void GetRaft()
        {
            raft = SharkManager.Instance.CheckRaft();
        }

        private void Die()
        {
            if (diePrefab != null)
            {
                Instantiate(diePrefab, transform.position, transform.rotation);
            }
            // Respawn starts its coroutine on the manager, so the delayed spawn still happens
            // after this object is destroyed.
            SharkManager.Instance.Respawn();
            GameManager.Instance.inventory.AddItem(ItemType.MEAT, 1);
            Destroy(gameObject);
        }

        private void MoveToRaft()
        {
            // A raid that started at -60 ends when the timer climbs past 0, so it lasts about 60
            // s, followed by about 60 s of patrol before the next one.
            if (timerAttack > 0)
            {
                raftAttack = false;
            }
            if (raft == null)
            {
                GetRaft();
                raftAttack = false;
                timerAttack = -60;
            }
            LookTarget(raft.position);
            if (Vector3.Distance(transform.position, raft.position) > 3)
            {
                rb.position += transform.forward * speed * Time.fixedDeltaTime;
                isAttack = false;
            }
            else
            {
                if (isReady)
                {
                    isAttack = true;
                    StartCoroutine(AttackRaft());
                }
            }
        }

        private void CheckAnim()
        {
            // Speed comes from the displacement since the previous physics step; e.g. moving 0.01
            // units in a 0.02 s step gives 0.5, above the 0.4 threshold, so swim is on.
            float moveSpeed = (oldPos - transform.position).magnitude / Time.fixedDeltaTime;
            if (moveSpeed > 0.4f)
            {
                anim.SetBool("swim", true);
            }
            else
            {
                anim.SetBool("swim", false);
            }
            oldPos = transform.position;
        }

        private void Move()
        {
            rb.position += transform.forward * speed * Time.fixedDeltaTime;
            // The 1.5 radius combined with the isReadyPoint cooldown keeps one arrival from
            // advancing several waypoints in a row.
            if (Vector3.Distance(transform.position, actualPoint.position) < 1.5f && isReadyPoint)
            {
                StartCoroutine(NextPointCor());
            }
            LookTarget(actualPoint.position);

        }

        private void CheckForward()
        {
            // Casts a sphere of radius 0.35 for 2 units ahead of pointCheck against layer 11 only;
            // any hit makes LookTarget start dodging.
            if (Physics.SphereCast(pointCheck.position, 0.35f, pointCheck.transform.forward, out RaycastHit ray, 2, 1 << 11))
            {
                isRaft = true;
            }
            else
            {
                isRaft = false;
            }
        }

        private void NextPoint()
        {
            if (isRight)
            {
                numPoint++;
                if (numPoint >= SharkManager.Instance.points.Length)
                {
                    numPoint = 0;
                }
            }
            else
            {
                numPoint--;
                if (numPoint < 0)
                {
                    numPoint = SharkManager.Instance.points.Length - 1;
                }
            }
            actualPoint = SharkManager.Instance.points[numPoint];
        }

        private void Chase()
        {
            LookTarget(player.transform.position);
            // Within 2 units the shark stops moving and bites; isReady keeps a new Attack
            // coroutine from starting while one is still running.
            if (Vector3.Distance(transform.position, player.transform.position) > 2)
            {
                rb.position += transform.forward * speed * Time.fixedDeltaTime;
                isAttack = false;
            }
            else
            {
                if (isReady)
                {
                    isAttack = true;
                    StartCoroutine(Attack());

                }
            }
        }

        private void LookTarget(Vector3 target)
        {
            if (Time.frameCount % 10 == 0)
            {
                CheckForward();
            }
            // While something is ahead and no bite is underway, the shark yaws at speedRot degrees
            // per second, and steering toward the target stays blocked for 2 s after the last
            // blocked step.
            if (isRaft && !isAttack)
            {
                Vector3 euler = transform.rotation.eulerAngles + Vector3.up * Time.fixedDeltaTime * speedRot;
                rb.MoveRotation(Quaternion.Euler(euler));
                timerTurn = 2;
            }
            else
            {
                timerTurn -= Time.deltaTime;
                if (timerTurn < 0)
                {
                    // Slerp with the step length as t covers about 2% of the remaining angle per
                    // 0.02 s step, giving a gradual turn toward the target.
                    rb.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target - transform.position), Time.fixedDeltaTime);
                }
            }
            // Pitch and roll are discarded so the shark stays level whatever the target's height.
            rb.rotation = Quaternion.Euler(0, rb.rotation.eulerAngles.y, 0);
        }

        private IEnumerator Attack()
        {
            // With delay 1, the damage lands 0.5 s after the animation trigger and the next bite
            // is allowed 0.5 s after that.
            isReady = false;
            anim.SetTrigger("attack");
            yield return new WaitForSeconds(delay / 2f);
            player.TakeDamage(force);
            yield return new WaitForSeconds(delay / 2f);
            isReady = true;
        }

        private IEnumerator AttackRaft()
        {
            isReady = false;
            // If the part is gone, a new one is requested and the timer is set to 0, which makes
            // MoveToRaft end the raid on its next step.
            if (raft == null)
            {
                GetRaft();
                timerAttack = 0;
            }
            anim.SetTrigger("attack");
            yield return new WaitForSeconds(delay / 2f);
            // Another shark's bite can destroy the part during the wait.
            if (raft != null)
            {
                raft.GetComponent<Item>().AttackShark(force);
            }
            yield return new WaitForSeconds(delay / 2f);
            isReady = true;
        }

        private IEnumerator NextPointCor()
        {
            // Blocks further waypoint switches for delay * 3, i.e. 3 s, while the shark swims out
            // of the arrival radius.
            isReadyPoint = false;
            NextPoint();
            yield return new WaitForSeconds(delay * 3);
            isReadyPoint = true;
        }
    }

}
