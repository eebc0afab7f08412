/*
 * Tracks which cubes may be scored and moves their balls to each player's store, counting them in
 * total1 and total2. Each frame CheckScore marks a cube holding exactly four colliders as scoring,
 * once that cube has been empty at least once. A right-click on a cube with four colliders and
 * points set arms it. A second right-click while it is still armed and scoring starts
 * ProcessScoring.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class score : MonoBehaviour
{
    /// <summary>
    /// Names of cubes seen empty since spawning ended; entries are only ever added.
    /// </summary>
    public HashSet<string> scoringobjects = new HashSet<string>();

    private HashSet<string> player1 = new HashSet<string>{
    "P1.1 CD", "P1.2 CD", "P1.3 CD", "P1.4 CD", "P1.5 CD", "P1.6 CD" // Add more names as needed
    };

    private HashSet<string> player2 = new HashSet<string>{
    "P2.1 CD", "P2.2 CD", "P2.3 CD", "P2.4 CD", "P2.5 CD", "P2.6 CD" // Add more names as needed
    };

    public spawning spawncheck;
    public moving moving;

    public float ballScale = 0.5f;

    public int total1;
    public int total2;

    private bool checking;
    /// <summary>
    /// A copy of the starter cube's name taken by nameupdate, so scoring at the end of a turn can
    /// still tell whose turn it was after turns.cs clears startname.
    /// </summary>
    private string startname = "";

    void Update()
    {
        GameObject[] cubes = GameObject.FindGameObjectsWithTag("Cube");
        bool leftClick = Input.GetMouseButtonDown(0);
        bool rightClick = Input.GetMouseButtonDown(1);

        foreach (GameObject cube in cubes)
        {
            CollisionCount collision = cube.GetComponent<CollisionCount>();

            RaycastHit hit;
            if ((leftClick || rightClick) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                if ((hit.collider.gameObject == cube && collision.collidedObjects.Count == 4) && rightClick && collision.points)
                {
                    if (collision.AwaitingScore && collision.scoring)
                    {
                        StartCoroutine(ProcessScoring(cube));
                    }
                    collision.ReadyToMove = false;
                    collision.AwaitingScore = true;
                }
            }
        }
        if (!checking)
        {
            StartCoroutine(CheckScore(cubes));
        }
    }
    private IEnumerator CheckScore(GameObject[] cubes)
    {
        checking = true;
        // Skipped while spawning runs, because cubes are still filling then and would otherwise be
        // recorded as empty.
        if (!spawncheck.isSpawning)
        {
            foreach (GameObject cube in cubes)
            {
                CollisionCount collision = cube.GetComponent<CollisionCount>();
                int collidingobjs = collision.collidedObjects.Count;
                if (collidingobjs == 0 && !scoringobjects.Contains(cube.name))
                {
                    scoringobjects.Add(cube.name);
                }
                else if (collidingobjs == 4 && scoringobjects.Contains(cube.name))
                {
                    collision.scoring = true;
                }
                else
                {
                    collision.scoring = false;
                }
            }
        }
        checking = false;
        yield return null;
    }

    private IEnumerator ProcessScoring(GameObject cube)
    {
        CollisionCount coll = cube.GetComponent<CollisionCount>();
        List<Collider> colList = new List<Collider>(coll.collidedObjects);

        int pxint = (int)Math.Floor(moving.lastX);
        int pxceil = (int)Math.Ceiling(moving.lastX);

        // This is the same landing-cube test as in moving.checkturns. Scoring the cube where the
        // last ball landed also ends the turn, and endpoint sends its balls to the starter's
        // player.
        if ((cube.transform.position.x == pxint && cube.transform.position.z == moving.lastZ) || (cube.transform.position.x == pxceil && cube.transform.position.z == moving.lastZ))
        {

            nameupdate();
            Debug.Log("End of Turn + points");
            coll.turn = false;
            coll.endcycle = false;
            coll.endturn = true;
            coll.endpoint = true;
            moving.starterCount = 0;
        }

        foreach (Collider col in colList)
        {
            if (col != null)
            {
                // Each ball is removed from the set by hand before it is moved, so counts drop at
                // once. A collider that matches neither branch is dropped from the set but left
                // where it is.
                coll.collidedObjects.Remove(col);

                // Because && binds tighter than ||, balls go to the cube owner's store normally
                // and to the starter's store when endpoint is set. For example, a P2 cube scored
                // at turn end, after a turn started on "P1.2 CD", adds to total1.
                if (player1.Contains(cube.name) && !coll.endpoint || player1.Contains(startname) && coll.endpoint)
                {
                    col.transform.position = new Vector3(-2, 1, -6);
                    col.transform.localScale = new Vector3(ballScale, ballScale, ballScale);
                    total1++;
                    yield return new WaitForSeconds(0.2f);

                }
                else if (player2.Contains(cube.name) && !coll.endpoint || player2.Contains(startname) && coll.endpoint)
                {
                    col.transform.position = new Vector3(-8, 1, -6);
                    col.transform.localScale = new Vector3(ballScale, ballScale, ballScale);
                    total2++;
                    yield return new WaitForSeconds(0.2f);

                }
            }
            else
            {
                Debug.Log("there is nothing here");
            }
        }
        coll.endpoint = false;
        coll.AwaitingScore = false;
        yield return null;
    }

    void nameupdate()
    {
        GameObject[] cubes = GameObject.FindGameObjectsWithTag("Cube");
        foreach (GameObject cube in cubes)
        {

            CollisionCount start = cube.GetComponent<CollisionCount>();
            if (start.startname != "")
            {
                startname = start.startname;
            }
        }
    }
}
