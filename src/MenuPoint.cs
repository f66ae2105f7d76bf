/*
 * Moves the menu camera sideways with drag input and eases it onto the nearest point that holds a
 * raft once input stops. Init must run after the rafts are placed, because it sets the left limit
 * from the occupied points.
 */
using UnityEngine;
using CnControls;

namespace Ocean
{
    public class MenuPoint : MonoBehaviour
    {
        Vector3 pos;
        public Transform[] points;
        Vector3 maxLeft;
        Transform raft;

        public void Init()
        {
            // Default target, used if no occupied point is found.
            raft = points[0];

            maxLeft = Vector3.zero;
            foreach (Transform i in points)
            {
                if (i.childCount > 0)
                {
                    maxLeft = i.position;
                }
            }
            // Left limit sits 8 units past the last occupied point. For example, x=20 gives 12;
            // with no occupied point it is -8.
            maxLeft.x -= 8;
        }
        void Update()
        {
            float h = CnInputManager.GetAxis("Mouse X");

            pos = -transform.right * h * Time.deltaTime * 1.5f;

            // Both clamps push the camera back one unit inside the limit: past 64 it moves to 63,
            // and below the left limit it moves to the limit plus one.
            if (transform.position.x > 64)
            {
                transform.position = new Vector3(63, transform.position.y, transform.position.z);
            }

            if (transform.position.x < maxLeft.x)
            {
                transform.position = new Vector3(maxLeft.x + 1, transform.position.y, transform.position.z);
            }

            // Input within 0.1 counts as idle and starts snapping.
            if (Mathf.Abs(h) > 0.1f)
            {
                transform.position += pos;

            }
            else
            {
                GetRaft();

                transform.position = Vector3.Lerp(transform.position, raft.position, Time.deltaTime * 3);
            }

        }
        void GetRaft()
        {
            // Only occupied points are considered; when two are equally close, the first one found
            // wins.
            float minDist = 9999;
            float dist = 0;
            foreach (Transform i in points)
            {
                if (i.childCount > 0)
                {
                    dist = Vector3.Distance(i.position, transform.position);

                    if (minDist > dist)
                    {
                        minDist = dist;
                        raft = i;
                    }
                }
            }
        }
    }
}
