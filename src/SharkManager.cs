/*
 * Holds a global instance that sharks query for the patrol waypoint ring, the raft part to raid
 * and delayed respawns. Awake fills points from the children of parentPoints before any shark's
 * Start reads them, and Start spawns countSharks sharks at distinct start points under this
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SharkManager : MonoBehaviour
{
    private static SharkManager instance;
    public static SharkManager Instance { get => instance; }

    public int countSharks;
    public List<Transform> startPoints;
    public Transform[] points;
    public Transform parentPoints;
    public GameObject shark;
    private float delay = 60;
    public List<Transform> pointsRaft;
    private void Awake()
    {
        instance = this;
        points = new Transform[parentPoints.childCount];
        for (int i = 0; i < parentPoints.childCount; i++)
        {
            points[i] = parentPoints.GetChild(i);
        }
    }

    private void Start()
    {
        List<Transform> freePoints = new List<Transform>();
        foreach (var item in startPoints)
        {
            freePoints.Add(item);
        }
        GameObject go = new GameObject("Sharks");
        // Each spawn removes its point from the copy, so countSharks must not exceed
        // startPoints.Count or the index goes out of range.
        for (int i = 0; i < countSharks; i++)
        {
            var rnd = Random.Range(0, freePoints.Count);
            Instantiate(shark, freePoints[rnd].position, Quaternion.identity, transform);
            freePoints.RemoveAt(rnd);
        }
    }

    public Transform CheckRaft()
    {
        Transform point = pointsRaft[0];
        float maxDistance = 0;
        float distance = 0;
        // Picks the non-null part farthest from the world origin; when every entry is null it
        // falls back to the first one.
        foreach (var item in pointsRaft)
        {
            if (item != null)
            {
                distance = Vector3.Distance(Vector3.zero, item.position);
                if (maxDistance < distance)
                {
                    maxDistance = distance;
                    point = item;
                }
            }
        }
        return point;
    }

    public void Respawn()
    {
        StartCoroutine(SharkDelay());
    }

    private IEnumerator SharkDelay()
    {
        yield return new WaitForSeconds(delay);
        // A respawn may pick any start point, so it can share one with a living shark.
        int rnd = Random.Range(0, startPoints.Count);
        Instantiate(shark, startPoints[rnd].position, Quaternion.identity, transform);
    }
}
