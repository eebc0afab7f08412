/*
 * Holds per-cube state that the turn, moving, scoring and colour scripts read and write. The
 * trigger callbacks keep collidedObjects as the set of colliders currently inside the cube. Update
 * clears the selection flags when a click during this cube's turn lands elsewhere, and it
 * recomputes points.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollisionCount : MonoBehaviour
{
    public bool scoring;
    public bool ReadyToMove;
    public bool turn;
    public bool endturn;
    public bool endcycle;
    public bool points;
    public bool AwaitingScore;
    public bool endpoint;
    public string startname = "";

    public HashSet<Collider> collidedObjects = new HashSet<Collider>();

    void Start()
    {
        // Every cube starts with turn set, so any cube can be picked first.
        turn = true;
    }
    void Update()
    {
        GameObject[] cubes = GameObject.FindGameObjectsWithTag("Cube");
        bool leftClick = Input.GetMouseButtonDown(0);
        bool rightClick = Input.GetMouseButtonDown(1);

        if ((leftClick && turn) || (rightClick && turn))
        {


            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                // A click that hits another object, or nothing, drops this cube's selection and
                // scoring arm.
                if (hit.collider.gameObject != gameObject)
                {
                    ReadyToMove = false;
                    AwaitingScore = false;
                }
            }
            else
            {
                ReadyToMove = false;
                AwaitingScore = false;
            }
        }

        if (collidedObjects.Count == 0)
        {
            AwaitingScore = false;
        }

        // points ends false only when this cube lacks endcycle and some tagged cube has it. With
        // no cubes, or no endcycle anywhere, it stays true. score.cs needs points before a
        // right-click can arm scoring.
        points = true;
        foreach (GameObject cube in cubes)
        {
            CollisionCount collision = cube.GetComponent<CollisionCount>();

            if (endcycle)
            {
                points = true;
                return;
            }
            else if (collision.endcycle)
            {
                points = false;
                return;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        collidedObjects.Add(other);
    }

    private void OnTriggerExit(Collider other)
    {
        collidedObjects.Remove(other);
    }
}
